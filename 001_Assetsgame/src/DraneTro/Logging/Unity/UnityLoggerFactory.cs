using System;

namespace DraneTro.Logging.Unity
{
	/// <summary>
	/// Loggers that write through the engine's Debug.Log.
	/// </summary>
	public sealed class UnityLoggerFactory : ILoggerFactory
	{
		public enum LogType
		{
			// "12:00:00.000 DEBUG name: message"
			FULL_OUTPUT,
			// "name: message"
			SMEAL_OUTPUT,
		}

		public LogType logType { get; set; }

		public ILog GetLogger(string name)
		{
			return new Log(this, name);
		}

		private sealed class Log : ILog
		{
			private readonly UnityLoggerFactory m_factory;
			private readonly string m_name;

			public Log(UnityLoggerFactory factory, string name)
			{
				m_factory = factory;
				m_name = name;
			}

			public void Debug(string message)
			{
				UnityEngine.Debug.Log(m_factory.logType == LogType.SMEAL_OUTPUT
					? m_name + ": " + message
					: string.Format("{0:HH:mm:ss.fff} DEBUG {1}: {2}", DateTime.Now, m_name, message));
			}

			public void DebugFormat(string format, params object[] args)
			{
				Debug(string.Format(format, args));
			}
		}
	}
}
