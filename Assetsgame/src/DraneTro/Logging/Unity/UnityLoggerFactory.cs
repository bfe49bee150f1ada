/*
 * Hands out loggers that prefix each message with the logger's name and send it to Debug.Log.
 */
namespace DraneTro.Logging.Unity
{
	/// <summary>
	/// Loggers that write through the engine's Debug.Log.
	/// </summary>
	public sealed class UnityLoggerFactory : ILoggerFactory
	{
		public enum LogType
		{
			// "name: message"
			SMEAL_OUTPUT,
		}

		public LogType logType { get; set; }

		public ILog GetLogger(string name)
		{
			return new Log(name);
		}

		private sealed class Log : ILog
		{
			private readonly string m_name;

			public Log(string name)
			{
				m_name = name;
			}

			/// <summary>
			/// A logger named "Net" given the message "up" logs "Net: up".
			/// </summary>
			public void Debug(string message)
			{
				UnityEngine.Debug.Log(m_name + ": " + message);
			}

			/// <summary>
			/// string.Format rules apply, so braces in the format must be paired or escaped.
			/// </summary>
			public void DebugFormat(string format, params object[] args)
			{
				Debug(string.Format(format, args));
			}
		}
	}
}
