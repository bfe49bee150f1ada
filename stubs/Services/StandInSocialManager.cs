// Stand-in for the platform sign-in behind DraneTro.Social.ISocialManager: signing in always
// succeeds and gives a new token; logging out drops it.
using System;
using DraneTro.Async;

namespace DraneTro.Social
{
    public class StandInSocialManager : ISocialManager
    {
        private string m_token;

        public Future Authenticate(bool silent)
        {
            if (m_token == null)
            {
                m_token = Guid.NewGuid().ToString("N");
            }
            return Future.Value();
        }

        public Future<string> GetToken()
        {
            return Future.Value(m_token);
        }

        public Future LogOut()
        {
            m_token = null;
            return Future.Value();
        }
    }
}
