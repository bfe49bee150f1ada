using System;
using System.Collections.Generic;

namespace DraneTro.Async
{
	public interface IAtom<T>
	{
		T value { get; }
	}

	/// <summary>
	/// Dependency tracking shared by all atoms. An atom read while another atom's getter runs
	/// becomes that atom's source, and a change of a source makes its dependents recompute at
	/// once. An atom is active while it has dependents or after Get was called on it outside any
	/// getter (until Deactivate). An inactive atom with a getter keeps no sources and runs its
	/// getter on every read.
	/// </summary>
	public abstract class Atom
	{
		// The atom whose getter is running; nested getters save and restore it. Per thread, as
		// tests run in parallel.
		[ThreadStatic]
		private static Atom s_current;

		private List<Atom> m_sources = new List<Atom>();
		private readonly List<Atom> m_dependents = new List<Atom>();
		private bool m_kept;
		private bool m_active;
		private bool m_computing;
		// Set while the cached value of an active atom with a getter is up to date.
		protected bool m_valid;

		public static Atom<T> Value<T>(T value)
		{
			var atom = new Atom<T>(null, null);
			atom.value = value;
			return atom;
		}

		public static Atom<T> Func<T>(Func<T> getter)
		{
			return new Atom<T>(getter, null);
		}

		protected bool active { get { return m_active; } }

		protected virtual void OnActive()
		{
		}

		protected virtual void OnInactive()
		{
		}

		internal abstract void Recompute();

		public void Deactivate()
		{
			m_kept = false;
			UpdateActive();
		}

		protected void Keep()
		{
			if (s_current == null && !m_kept)
			{
				m_kept = true;
				UpdateActive();
			}
		}

		// Called on every read: the running getter starts depending on this atom.
		protected void Track()
		{
			var current = s_current;
			if (current == null || current.m_sources.Contains(this))
			{
				return;
			}
			current.m_sources.Add(this);
			if (!m_dependents.Contains(current))
			{
				m_dependents.Add(current);
				UpdateActive();
			}
		}

		// Runs getter with this atom as the current one; sources it no longer reads are released.
		protected TValue Compute<TValue>(Func<TValue> getter)
		{
			var previous = s_current;
			var old = m_sources;
			m_sources = new List<Atom>();
			s_current = this;
			m_computing = true;
			try
			{
				return getter();
			}
			finally
			{
				s_current = previous;
				m_computing = false;
				foreach (var source in old)
				{
					if (!m_sources.Contains(source))
					{
						source.RemoveDependent(this);
					}
				}
			}
		}

		protected void Notify()
		{
			foreach (var dependent in m_dependents.ToArray())
			{
				// Skips a dependent that stopped reading this atom while earlier ones recomputed,
				// and one whose getter is running now (it reads the new value itself).
				if (dependent.m_sources.Contains(this) && !dependent.m_computing)
				{
					dependent.Recompute();
				}
			}
		}

		private void RemoveDependent(Atom dependent)
		{
			m_dependents.Remove(dependent);
			UpdateActive();
		}

		private void UpdateActive()
		{
			var active = m_kept || m_dependents.Count > 0;
			if (active == m_active)
			{
				return;
			}
			m_active = active;
			if (active)
			{
				OnActive();
				return;
			}
			m_valid = false;
			OnInactive();
			var old = m_sources;
			m_sources = new List<Atom>();
			foreach (var source in old)
			{
				source.RemoveDependent(this);
			}
		}
	}

	/// <summary>
	/// A value cell. With a getter its value is computed (and cached while active); a set value
	/// goes to the setter if there is one. Dependents are told only when the value changes, or
	/// on ForceUpdate.
	/// </summary>
	public class Atom<T> : Atom, IAtom<T>
	{
		private readonly Func<T> m_getter;
		private readonly Action<T> m_setter;
		private T m_value;

		public Atom(Func<T> getter, Action<T> setter)
		{
			m_getter = getter;
			m_setter = setter;
		}

		public T value
		{
			get
			{
				Track();
				if (m_getter == null)
				{
					return m_value;
				}
				if (!active)
				{
					return m_getter();
				}
				if (!m_valid)
				{
					m_value = Compute(m_getter);
					m_valid = true;
				}
				return m_value;
			}
			set
			{
				if (m_setter != null)
				{
					m_setter(value);
				}
				var changed = !EqualityComparer<T>.Default.Equals(m_value, value);
				m_value = value;
				if (changed)
				{
					Notify();
				}
			}
		}

		/// <summary>
		/// Reads the value; outside any getter it also keeps this atom active until Deactivate.
		/// </summary>
		public T Get()
		{
			Keep();
			return value;
		}

		public void ForceUpdate()
		{
			if (m_getter != null && m_valid)
			{
				m_value = Compute(m_getter);
			}
			Notify();
		}

		internal override void Recompute()
		{
			var old = m_value;
			m_value = Compute(m_getter);
			m_valid = true;
			if (!EqualityComparer<T>.Default.Equals(old, m_value))
			{
				Notify();
			}
		}
	}
}
