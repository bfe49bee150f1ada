/*
 * Logs the player out of the social network and then from the server as one chained future, so the
 * server logout follows the social one.
 */
using Assets.game.logic.server;
using DraneTro.Async;
using DraneTro.Social;
using DraneTro.Unity;

namespace Assets.game.scenes.commands
{
	internal sealed class LogoutCommand
	{
		#region Fields
		private readonly ISocialManager m_social = Locator.Resolve<ISocialManager>();
		private readonly IServer m_server = Locator.Resolve<IServer>();
		#endregion
		
		#region Public methods
		public Future Execute()
		{
			return Future.Value()
				.Then(() => m_social.LogOut())
				.Then(() => m_server.Logout());
		}
		#endregion
	}
}
