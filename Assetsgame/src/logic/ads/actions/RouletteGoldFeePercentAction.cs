/*
 * Ad gate that passes only when the player's gold is below the roulette spin fee but above percent
 * of that fee. Both values are read from the resolved account on every check.
 */
using System;
using DraneTro.Logging;
using Assets.game.logic.account;
using Assets.game.model.ads;

namespace Assets.game.logic.ads.actions {
	internal class RouletteGoldFeePercentAction : IAction {
		static readonly ILog m_log = LogManager.GetLogger("Ads");

		readonly AdsActionDef	m_def;
		readonly IAccount		m_account = DraneTro.Unity.Locator.Resolve<IAccount>();

		public RouletteGoldFeePercentAction (AdsActionDef def) {
			m_def = def;

			if (def.percent <= 0f) {
				throw new ArgumentOutOfRangeException("percent", def.percent + " at " + name);
			}
		}

		public string name { get { return m_def.name; } }

		public bool IsTrue (string caller) {
			int gold = m_account.gold.value;
			int fee = m_account.spinGoldFee.value;
			float threshold = fee * m_def.percent;
			// Example: fee 100 and percent 0.5 give a threshold of 50; gold 60 passes, while gold
			// 40 or 100 does not.
			if (gold < fee && gold > threshold) {
				return true;
			}
			m_log.DebugFormat("{0} locked by {1} : {2} < {3}", caller, m_def.name, gold, threshold);
			return false;
		}

		public void OnUse () {}

		public void OnView () {}
	}
}
