using System;

namespace DraneTro.Social
{
    public enum SocialErrorCode
    {
        /// <summary>
        /// The player declined the sign-in.
        /// </summary>
        Canceled,
        /// <summary>
        /// The platform's services must be updated first.
        /// </summary>
        OutOfDate,
    }

    public class SocialException : Exception
    {
        public SocialErrorCode ErrorCode { get; private set; }
    }
}
