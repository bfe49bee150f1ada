/*
 * Server error carrying an error code; building one from a message alone sets
 * ServerErrorCode.Error.
 */
using System;

namespace Assets.game.logic.server
{
	public class ServerException : Exception
	{
		public ServerErrorCode errorCode { get; private set; }

		public ServerException(ServerErrorCode errorCode) : base(errorCode.ToString())
		{
			this.errorCode = errorCode;
		}

		public ServerException(string message) : base(message)
		{
			errorCode = ServerErrorCode.Error;
		}
	}
}
