using System;

namespace DraneTro.Async
{
	/// <summary>
	/// The side that completes a future; only the first completion counts.
	/// </summary>
	public class Completer
	{
		private readonly Future m_future = new Future();

		public Future future { get { return m_future; } }

		public void Complete()
		{
			m_future.Finish(null);
		}

		public void CompleteException(Exception ex)
		{
			m_future.Finish(ex);
		}
	}

	public class Completer<T>
	{
		private readonly Future<T> m_future = new Future<T>();

		public Future<T> future { get { return m_future; } }

		public void Complete(T value)
		{
			m_future.Finish(value, null);
		}
	}
}
