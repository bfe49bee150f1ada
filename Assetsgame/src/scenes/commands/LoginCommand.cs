/*
 * Signs the player in through the social manager and hands the social token to the server. Callers
 * set options with the chained SetSilent and SetShowUI before calling Execute. With showUI set, a
 * consent alert comes first, and only the positive button goes on to log in. The chain
 * authenticates, fetches the token and passes it to the server. If the call is not silent and the
 * server reports changed user data, it then shows a notice. Catch handlers with empty bodies
 * absorb a SocialException whose code is Canceled or OutOfDate.
 */
using Assets.game.logic.server;
using DraneTro.Async;
using DraneTro.Social;
using DraneTro.Unity;
using DraneTro.Localization;

namespace Assets.game.scenes.commands
{
	internal sealed class LoginCommand
	{
		#region Fields
		private readonly ISocialManager m_social = Locator.Resolve<ISocialManager>();
		private readonly IServer m_server = Locator.Resolve<IServer>();

		private readonly IAppRouter m_router;
		/// <summary>
		/// Silent is passed to Authenticate and also suppresses the changed-data notice after
		/// login.
		/// </summary>
		private bool m_silent;
		private bool m_showUI;
		#endregion

		#region Constructors
		public LoginCommand(IAppRouter router)
		{
			m_router = router;
		}
		#endregion

		#region Public methods
		public LoginCommand SetSilent(bool silent)
		{
			m_silent = silent;
			return this;
		}

		public LoginCommand SetShowUI(bool showUI)
		{
			m_showUI = showUI;
			return this;
		}

		public Future Execute()
		{
			if (m_showUI)
			{
				return Future.Run(() =>
				{
					string title = Localization.Localize("SOCIALAUTH_TITLE");
					string desc = Localization.Localize("SOCIALAUTH_DESC","social",GetSocialNetworkLocalizedString());
					string positive = Localization.Localize("SOCIALAUTH_OK");
					string negative = Localization.Localize("SOCIALAUTH_NO");

					return m_router.Alert(title, desc, false, positive, negative);
				}).Then((button)=>
				{
					if (button == AlertButton.Positive)
						return ExecuteInternal();
					else
						return Future.Value();
				});
			}
			else
				return ExecuteInternal();
		}
		#endregion
		
		#region Private methods
		private Future ExecuteInternal()
		{
			return Future.Value()
			.Then(() => m_social.Authenticate(m_silent))
			.Then(() => m_social.GetToken())
			.Then(token => { m_server.AuthGooglePlay(token); })
			.Then(()=>
			{
				if(m_server.isUserDataChangedOnServer && !m_silent)
				{
					string title = Localization.Localize("RESTOREPROGRESSDELAYED_TITLE");
					string desc = Localization.Localize("RESTOREPROGRESSDELAYED_DESC");

					return m_router.Alert(title, desc, false, null, null);
				}
				else
					return Future.Value();
			})
			.Catch<SocialException>(ex =>
			{
			}, ex => ex.ErrorCode == SocialErrorCode.Canceled)
			.Catch<SocialException>(ex =>
			{
			}, ex => ex.ErrorCode == SocialErrorCode.OutOfDate);
		}

		private static string GetSocialNetworkLocalizedString()
		{
			return Localization.Localize("GOOGLEPLAY");
		}
		#endregion
	}
}
