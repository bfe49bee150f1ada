using System;
using System.Collections.Generic;

namespace DraneTro.Async
{
	/// <summary>
	/// One atom per key, made on first request, reading and writing through the given functions.
	/// </summary>
	public class AtomCollection<TKey, TValue>
	{
		private readonly Dictionary<TKey, Atom<TValue>> m_atoms = new Dictionary<TKey, Atom<TValue>>();
		private readonly Func<TKey, TValue> m_getter;
		private readonly Action<TKey, TValue> m_setter;

		public AtomCollection(Func<TKey, TValue> getter, Action<TKey, TValue> setter)
		{
			m_getter = getter;
			m_setter = setter;
		}

		public Atom<TValue> Get(TKey key)
		{
			Atom<TValue> atom;
			if (!m_atoms.TryGetValue(key, out atom))
			{
				atom = new Atom<TValue>(() => m_getter(key), value => m_setter(key, value));
				m_atoms.Add(key, atom);
			}
			return atom;
		}
	}
}
