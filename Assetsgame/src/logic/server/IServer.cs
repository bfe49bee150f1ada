/*
 * Server session contract exposing two authentication flags. Sign-in, logout, user data download
 * and upload, and LinkVK each return a Future.
 */
using DraneTro.Async;

namespace Assets.game.logic.server {
    public interface IServer {
        bool isAuthenticated { get; }

        bool isUserDataChangedOnServer { get; }

        Future AuthGooglePlay(string token);

        Future AuthGameCenter(string token);

        Future Logout();

        Future DownloadUserData();

        Future UploadUserData();

        Future LinkVK(string token);
    }

    /// <summary>
    /// Server error codes; NotAuthenticated is the zero default.
    /// </summary>
    public enum ServerErrorCode {
        NotAuthenticated,
        AlreadyAuthenticated,
        Error,
    }
}
