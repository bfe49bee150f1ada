/*
 * Implements one ad gate step that compares a live engine variable, measured from a baseline kept
 * in memory, with a configured target, using one of three small comparer classes chosen at
 * construction.
 */
using System;
using DraneTro.Logging;
using Assets.game.model.ads;

namespace Assets.game.logic.ads.actions {
	/// <summary>
	/// Ads gate that passes when a registered engine variable, minus an offset, satisfies comp
	/// against def.value. A null variable or an unknown comp throws when the action is built; an
	/// unregistered variable throws when it is checked.
	/// </summary>
	internal class CompareNumberAction : IAction {
		static readonly ILog m_log = LogManager.GetLogger("Ads");

		readonly AdsActionDef m_def;
		readonly AdsEngine	m_engine;
		readonly IComp		m_comp;
		/// <summary>
		/// Baseline subtracted from the variable. It starts at 0 and is set to the current value on
		/// use or view when afterUse is "restart".
		/// </summary>
		int					m_offset;
		int					m_relativeValue;

		public CompareNumberAction (AdsActionDef def, AdsEngine engine) {
			m_def = def;
			m_engine = engine;
			if (def.variable == null) {
				// m_def is assigned first so the name property can be used in this message.
				throw new ArgumentNullException("variable", "null at " + name);
			}
			switch (def.comp) {
				case "greater_or_equal":	m_comp = new GreaterOrEqual(); break;
				case "equal":				m_comp = new Equal(); break;
				case "less_or_equal":		m_comp = new LessOrEqual(); break;
				default: throw new ArgumentOutOfRangeException("comp", def.comp + " at " + name);
			}
		}

		public string name { get { return m_def.name; } }

		public bool IsTrue (string caller) {
			// Example: variable 12, offset 10 and value 3 with greater_or_equal give 2 >= 3, which
			// is false and is logged as "2 < 3".
			m_relativeValue = GetValue() - m_offset;
			if (m_comp.IsTrue(m_relativeValue, m_def.value)) {
				return true;
			}
			// Stringify prints the opposite relation because it is only used to log a failed
			// check.
			m_log.DebugFormat("{0} locked by {1}: {2}", caller, m_def.name, m_comp.Stringify(m_relativeValue, m_def.value));
			return false;
		}

		public void OnUse () {
			// Any afterUse other than null or "restart" throws here, at use time, not when the
			// action is built.
			if (m_def.afterUse == "restart") {
				m_offset = GetValue();
			} else if (m_def.afterUse != null) {
				throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
			}
		}

		public void OnView () {
			if (m_def.afterUse == "restart") {
				m_offset = GetValue();
			} else if (m_def.afterUse != null) {
				throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
			}
		}

		int GetValue () {
			return m_engine.GetVariable(m_def.variable);
		}

		private interface IComp {
			bool IsTrue(int a, int b);
			string Stringify(int a, int b);
		}

		class GreaterOrEqual : IComp {

			public bool IsTrue (int a, int b) {
				return a >= b;
			}

			public string Stringify(int a, int b) {
				return a + " < " + b;
			}
		}

		class Equal : IComp {

			public bool IsTrue (int a, int b) {
				return a == b;
			}

			public string Stringify(int a, int b) {
				return a + " != " + b;
			}
		}

		class LessOrEqual : IComp {

			public bool IsTrue (int a, int b) {
				return a <= b;
			}

			public string Stringify(int a, int b) {
				return a + " > " + b;
			}
		}
	}
}
