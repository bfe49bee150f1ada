/*
 * Rate-limits an ad gate to countPerInterval uses within value minutes by keeping the times of
 * recent uses, optionally saved to storage under serializeAs. IsTrue measures the time since the
 * oldest kept use, and OnUse overwrites that oldest slot with the current time.
 */
using System;
using DraneTro.Logging;
using Assets.game.model.ads;

namespace Assets.game.logic.ads.actions {
	internal class IntervalMinutesAction : IAction {
		static readonly ILog m_log = LogManager.GetLogger("Ads");

		readonly AdsActionDef				m_def;
		readonly DraneTro.Storage.IStorage m_storage = DraneTro.Unity.Locator.Resolve<DraneTro.Storage.IStorage>();
		DateTime[]							m_times;

		public IntervalMinutesAction (AdsActionDef def) {
			m_def = def;

			if (m_def.serializeAs != null && m_storage.HasKey(m_def.serializeAs)) {
				m_times = AtomStorage.ParseDateTimeArray(m_storage.GetString(m_def.serializeAs, string.Empty));
			} else {
				// With no saved times, a single MinValue entry makes the gate pass on the first
				// check.
				m_times = new DateTime[] { DateTime.MinValue };
			}

			if (def.value < 0) {
				throw new ArgumentOutOfRangeException("value", def.value + " at " + name);
			}
		}

		public string name { get { return m_def.name; } }

		public bool IsTrue (string caller) {
			// Example: value 30 and an oldest use 20 minutes ago give 20 < 30, so the gate stays
			// locked for 10 more minutes.
			double minutes = (DateTime.Now - GetOldestUseTime()).TotalMinutes;
			if (minutes >= m_def.value) {
				return true;
			}
			m_log.DebugFormat("{0} locked by {1}: {2} < {3}", caller, m_def.name, Math.Round(minutes, 2), m_def.value);
			return false;
		}

		public void OnUse () {
			SetLastUseTime(DateTime.Now);

		}

		public void OnView () {}

		DateTime GetOldestUseTime () {
			int ind = GetMinDateIndex(m_times);
			return ind == -1 ? DateTime.MinValue : m_times[ind];
		}

		void SetLastUseTime (DateTime dt) {
			// Resize pads new slots with DateTime.MinValue or drops trailing entries, so empty
			// slots are filled before any real time is overwritten.
			Array.Resize(ref m_times, m_def.countPerInterval);
			int ind = GetMinDateIndex(m_times);
			m_times[ind] = dt;

			if (m_def.serializeAs != null) {
				m_log.DebugFormat("Save {0} as {1}", m_def.name, m_def.serializeAs);
				m_storage.SetString(m_def.serializeAs, AtomStorage.Stringify(m_times));
			}
		}

		static int GetMinDateIndex (DateTime[] arr) {
			int indmin = -1;
			for (int i = 0; i < arr.Length; i++) {
				// On ties the first index wins; the result is -1 only for an empty array.
				if (indmin == -1 || arr[i] < arr[indmin]) {
					indmin = i;
				}
			}
			return indmin;
		}
	}
}
