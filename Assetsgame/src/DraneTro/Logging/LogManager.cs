using System;

namespace DraneTro.Logging
{
	public interface ILog
	{
		void Debug(string message);
		void DebugFormat(string format, params object[] args);
	}

	public interface ILoggerFactory
	{
		ILog GetLogger(string name);
	}

	/// <summary>
	/// Hands out loggers by name. They are mostly taken in static fields, before the factory is
	/// set, so each one gets its writer from the factory current when it writes; with no factory
	/// messages are dropped.
	/// </summary>
	public static class LogManager
	{
		public static ILoggerFactory factory { get; set; }

		public static ILog GetLogger(Type type)
		{
			return GetLogger(type.Name);
		}

		public static ILog GetLogger(string name)
		{
			return new Log(name);
		}

		private sealed class Log : ILog
		{
			private readonly string m_name;
			private ILoggerFactory m_factory;
			private ILog m_writer;

			public Log(string name)
			{
				m_name = name;
			}

			public void Debug(string message)
			{
				if (writer != null)
				{
					m_writer.Debug(message);
				}
			}

			public void DebugFormat(string format, params object[] args)
			{
				if (writer != null)
				{
					m_writer.DebugFormat(format, args);
				}
			}

			private ILog writer
			{
				get
				{
					if (m_factory != factory)
					{
						m_factory = factory;
						m_writer = factory != null ? factory.GetLogger(m_name) : null;
					}
					return m_writer;
				}
			}
		}
	}
}
