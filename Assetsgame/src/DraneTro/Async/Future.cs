using System;

namespace DraneTro.Async
{
	/// <summary>
	/// Completes once, with success or an exception. Continuations run when it completes, or at
	/// once if it already has; a failure skips Then steps down to the first matching Catch.
	/// </summary>
	public class Future
	{
		protected bool m_done;
		private Exception m_error;
		private Action m_listeners;

		internal Future()
		{
		}

		public static Future Value()
		{
			var future = new Future();
			future.Finish(null);
			return future;
		}

		public static Future<T> Value<T>(T value)
		{
			var future = new Future<T>();
			future.Finish(value, null);
			return future;
		}

		/// <summary>
		/// Calls func now; an exception it throws becomes the returned future's failure.
		/// </summary>
		public static Future Run(Func<Future> func)
		{
			try
			{
				return func();
			}
			catch (Exception ex)
			{
				var future = new Future();
				future.Finish(ex);
				return future;
			}
		}

		public static Future<T> Run<T>(Func<Future<T>> func)
		{
			try
			{
				return func();
			}
			catch (Exception ex)
			{
				var future = new Future<T>();
				future.Finish(default(T), ex);
				return future;
			}
		}

		public static Future<T> Run<T>(Func<T> func)
		{
			return Run<T>(() => Value(func()));
		}

		public static Future<T> Sync<T>(Func<T> func)
		{
			return Run(func);
		}

		// A second completion is ignored.
		internal void Finish(Exception error)
		{
			if (m_done)
			{
				return;
			}
			m_done = true;
			m_error = error;
			var listeners = m_listeners;
			m_listeners = null;
			if (listeners != null)
			{
				listeners();
			}
		}

		// Calls action with the failure, or null on success, once this future is complete.
		internal void Listen(Action<Exception> action)
		{
			if (m_done)
			{
				action(m_error);
			}
			else
			{
				m_listeners += () => action(m_error);
			}
		}

		public Future Then(Action action)
		{
			return Then(() =>
			{
				action();
				return Value();
			});
		}

		public Future Then(Func<Future> next)
		{
			var result = new Future();
			Listen(ex =>
			{
				if (ex != null)
				{
					result.Finish(ex);
				}
				else
				{
					Run(next).Listen(result.Finish);
				}
			});
			return result;
		}

		public Future<T> Then<T>(Func<Future<T>> next)
		{
			var result = new Future<T>();
			Listen(ex =>
			{
				if (ex != null)
				{
					result.Finish(default(T), ex);
				}
				else
				{
					Run(next).Pipe(result);
				}
			});
			return result;
		}

		public Future Catch(Action<Exception> handler)
		{
			return Catch<Exception>(handler);
		}

		public Future Catch<TException>(Action<TException> handler, Func<TException, bool> filter = null) where TException : Exception
		{
			return Catch<TException>(ex =>
			{
				handler(ex);
				return Value();
			}, filter);
		}

		/// <summary>
		/// Handles a failure of type TException that passes the filter; the returned future then
		/// follows the handler's future. Other failures pass through, and success passes through
		/// without a value.
		/// </summary>
		public Future Catch<TException>(Func<TException, Future> handler, Func<TException, bool> filter = null) where TException : Exception
		{
			var result = new Future();
			Listen(error =>
			{
				var ex = error as TException;
				if (ex == null || (filter != null && !filter(ex)))
				{
					result.Finish(error);
				}
				else
				{
					Run(() => handler(ex)).Listen(result.Finish);
				}
			});
			return result;
		}

		/// <summary>
		/// Runs action on success and on failure alike.
		/// </summary>
		public Future WhenComplete(Action action)
		{
			Listen(ex => action());
			return this;
		}
	}

	public class Future<T> : Future
	{
		private T m_value;

		internal Future()
		{
		}

		internal void Finish(T value, Exception error)
		{
			if (!m_done)
			{
				m_value = value;
			}
			Finish(error);
		}

		internal void Pipe(Future<T> target)
		{
			Listen(ex => target.Finish(m_value, ex));
		}

		/// <summary>
		/// Runs action and passes this future's value on.
		/// </summary>
		public new Future<T> Then(Action action)
		{
			return Then(value =>
			{
				action();
				return Value(value);
			});
		}

		public Future<T> Then(Action<T> action)
		{
			return Then(value =>
			{
				action(value);
				return Value(value);
			});
		}

		// Redeclared so it stays a candidate beside the forms above.
		public new Future Then(Func<Future> next)
		{
			return base.Then(next);
		}

		public Future Then(Func<T, Future> next)
		{
			return base.Then(() => next(m_value));
		}

		public Future<TNext> Then<TNext>(Func<T, Future<TNext>> next)
		{
			return base.Then(() => next(m_value));
		}
	}
}
