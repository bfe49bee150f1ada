/*
 * Settles a difference between local and server progress. When the server reports no change, it
 * returns an already completed future. Otherwise an alert asks the player what to do. The positive
 * button downloads the server's user data, and any other answer uploads the local data instead.
 */
using Assets.game.logic.server;
using DraneTro.Async;
using DraneTro.Unity;
using DraneTro.Localization;

namespace Assets.game.scenes.commands
{
	internal sealed class SyncProgressCommand
	{
		#region Fields
		private readonly IServer m_server = Locator.Resolve<IServer>();
		private readonly IAppRouter m_router;
		#endregion
		
		#region Constructors
		public SyncProgressCommand(IAppRouter router)
		{
			m_router = router;
		}
		#endregion

		#region Public methods
		public Future Execute()
		{
			return Future.Run(()=>
			{
				if (!m_server.isUserDataChangedOnServer)
					return Future.Value();

				string title = Localization.Localize("RESTOREPROGRESS_TITLE");
				string desc = Localization.Localize("RESTOREPROGRESS_DESC");
				string positive = Localization.Localize("RESTOREPROGRESS_OK");
				string negative = Localization.Localize("RESTOREPROGRESS_NO");

				return m_router.Alert(title, desc, false, positive, negative).Then(button =>
				{
					if (button == AlertButton.Positive)
						return m_server.DownloadUserData();
					else
						return m_server.UploadUserData();
				});
			});
		}
		#endregion
	}
}
