using DraneTro.Async;

namespace DraneTro.Social
{
    /// <summary>
    /// The platform's sign-in. Failures are SocialExceptions.
    /// </summary>
    public interface ISocialManager
    {
        /// <summary>
        /// A silent sign-in shows the player no prompt.
        /// </summary>
        Future Authenticate(bool silent);

        /// <summary>
        /// The token of the signed-in player, for the game's server.
        /// </summary>
        Future<string> GetToken();

        Future LogOut();
    }
}
