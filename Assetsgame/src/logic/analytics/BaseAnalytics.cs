/*
 * Turns each game analytics call into an event name plus parameters and hands them to one of the
 * abstract Report overloads. Subclasses implement these overloads to send the data or to drop it.
 * Most calls pass plain strings or ints whose meaning depends only on their position. The chest,
 * start-level calls wrap values in AnalyticArg so that the parameter name travels with the value.
 * Nearly all public methods are virtual so a subclass can reshape a single event.
 */
using System;
using Assets.game.model.item;
using Assets.game.scenes;
using UnityEngine;

namespace Assets.game.logic.analytics {
	public abstract class BaseAnalytics : IAnalytics {

		#region IAnalytics

		/// <summary>
		/// Event names passed as the first Report argument. Several methods share one name and
		/// differ only in their parameters; for example, Buy covers both items and chapters.
		/// </summary>
		protected const string EVENT_STARTUP			= "Startup";
		protected const string EVENT_TUTORIAL			= "Tutorial";
		protected const string EVENT_TRIGGER			= "Trigger";
		protected const string EVENT_WATCHAD			= "WatchAd";
		protected const string EVENT_PURCHASE			= "Purchase";
		protected const string EVENT_BUY				= "Buy";
		protected const string EVENT_SPINROULETTE		= "SpinRoulette";
		protected const string EVENT_GRABROULETTEAWARD= "GrabRouletteAward";
		protected const string EVENT_GRABSETAWARD		= "GrabSetAward";
		protected const string EVENT_GRABWEEKBONUS	= "GrabWeekBonus";
		protected const string EVENT_GAMEOVER			= "GameOver";
		protected const string EVENT_GRABDAILYBONUS	= "GrabDailyBonus";
		protected const string EVENT_OPENSTORE		= "OpenStore";
		protected const string EVENT_OPENPVP			= "OpenPvp";
		protected const string EVENT_CHANGESPEED		= "ChangeSpeed";
		protected const string EVENT_RATEUS			= "RateUs";
		protected const string EVENT_UNLOCKCHAPTER	= "UnlockChapter";
		protected const string EVENT_STARTLEVEL		= "StartLevel";
		protected const string EVENT_COMPLETELEVEL	= "CompleteLevel";
		protected const string EVENT_REPLAYLEVEL		= "ReplayLevel";

		public virtual void StartupStep(string step, string substep) {
			// A null or empty substep is left out, so the event carries only the step pair.
			if (string.IsNullOrEmpty(substep)) {
				Report(EVENT_STARTUP, "step", step);
			} else {
				// The substep goes as a third positional string after the step pair.
				Report(EVENT_STARTUP, "step", step, substep);
			}
		}

		/// <summary>
		/// The level is sent as the parameter name, with step as its value.
		/// </summary>
		public virtual void GameTrigger(string level, string step) {
			Report(EVENT_TRIGGER, level, step);
		}

		public virtual void GameTutorialCompleted() {
			Report(EVENT_TUTORIAL, "step", "completed");
		}

		public virtual void GameTutorialStarted() {
			Report(EVENT_TUTORIAL, "step", "started");
		}

		public virtual void PurchaseStarterpack(string item) {
			Report(EVENT_PURCHASE, "starterpack", item);
		}

		public virtual void BuyItem (string item, ItemRarity rarity) {
			// Rarity is converted to its key, so the event reads Buy, item, rarity key, item name.
			Report(EVENT_BUY, "item", ItemUtils.GetRarityKey(rarity), item);
		}

		public virtual void PurchaseItem (string item, ItemRarity rarity) {
			// Sends four strings: knife, item, rarity key and item name, one more than BuyItem
			// sends.
			Report(EVENT_PURCHASE, "knife", "item", ItemUtils.GetRarityKey(rarity), item);
		}

		public virtual void PurchaseTicket (string item) {
			Report(EVENT_PURCHASE, "ticket", item);
		}

		public virtual void WatchRouletteRewardedAd () {
			Report(EVENT_WATCHAD, "rewarded", "roulette");
		}

		public virtual void WatchInterstitialAd () {
			Report(EVENT_WATCHAD, "interstitial", "game");
		}

		public virtual void WatchIntroInterstitialAd () {
			Report(EVENT_WATCHAD, "interstitial", "intro");
		}

		public virtual void SpinRouletteTicket () {
			// Ticket spins always report a count of 1, while gold spins report the amount of gold.
			Report(EVENT_SPINROULETTE, "ticket", 1);
		}

		public virtual void SpinRouletteGold (int gold) {
			Report(EVENT_SPINROULETTE, "gold", gold);
		}

		/// <summary>
		/// Unlike the methods around it, this one is not virtual, so subclasses cannot override it.
		/// </summary>
		public void GameOver (int flips) {
			Report(EVENT_GAMEOVER, "flips", flips);
		}

		public virtual void GrabCollectionReward (string item) {
			Report(EVENT_GRABSETAWARD, "set", item);
		}

		public virtual void GrabDailyBonus () {
			// Events without parameters use the single-argument Report.
			Report(EVENT_GRABDAILYBONUS);
		}

		public virtual void OpenStore () {
			Report(EVENT_OPENSTORE);
		}

		public virtual void OpenPvp () {
			Report(EVENT_OPENPVP);
		}

		/// <summary>
		/// Builds a string-typed argument; intValue stays at its default.
		/// </summary>
		AnalyticArg Arg(string name, string value) {
			return new AnalyticArg(){name = name, type = AnalyticArgType.String, stringValue = value};
		}

		AnalyticArg Arg(string name, int value) {
			return new AnalyticArg(){name = name, type = AnalyticArgType.Int, intValue = value};
		}

		public virtual void WatchGoldenChestRewardedAd(string level) {
			// Mixes two positional strings with one named argument, using the Report overload that
			// takes an AnalyticArg last.
			Report(EVENT_WATCHAD, "rewarded", "goldenChest", Arg("level",level));
		}

		public virtual void WatchWoodenChestRewardedAd(string level) {
			Report(EVENT_WATCHAD, "rewarded", "woodenChest", Arg("level", level));
		}

		public virtual void WatchGameCleaningRewardedAd () {
			Report(EVENT_WATCHAD, "rewarded", "gameCleaning");
		}

		public virtual void WatchDailyBonusRewardedAd () {
			Report(EVENT_WATCHAD, "rewarded", "dailybonus");
		}

		public virtual void WatchGameDoubleRewardedAd (string level) {
			// Here the level is a third positional string, not a named argument as in the chest
			// ads.
			Report(EVENT_WATCHAD, "rewarded", "gamedouble", level);
		}

		public virtual void WatchGameReliveRewardedAd (string level) {
			Report(EVENT_WATCHAD, "rewarded", "gamerelive", level);
		}

		public virtual void WatchCollectionRewardedAd (string item, ItemRarity rarity) {
			Report(EVENT_WATCHAD, "rewarded", "item", ItemUtils.GetRarityKey(rarity), item);
		}

		public virtual void GrabWeekBonus (int day) {
			Report(EVENT_GRABWEEKBONUS, "day", day);
		}

		public virtual void RateUsCancelled () {
			Report(EVENT_RATEUS, "rate", "cancel");
		}

		public virtual void RateUsSetRate (int rate) {
			// The rating is sent as an int, while RateUsCancelled sends the string "cancel" under
			// the same rate parameter.
			Report(EVENT_RATEUS, "rate", rate);
		}

		public virtual void OpenChapter (string chapter) {
			Report(EVENT_UNLOCKCHAPTER, "chapter", chapter);
		}

		public virtual void BuyChapter (string chapter) {
			Report(EVENT_BUY, "chapter", chapter);
		}

		public virtual void StartLevel(string level, int numPerSession, GameControlMode gameControlMode) {
			// All three values are named arguments; the control mode is sent as its enum name.
			Report(EVENT_STARTLEVEL, Arg("level", level), Arg("numPerSession", numPerSession), Arg("control", gameControlMode.ToString()));
		}

		/// <summary>
		/// The level def's scene name is reported; the time parameter is not sent.
		/// </summary>
		public virtual void LevelCompleted(GameResultBundle result, float time, bool isReplay) {
			string level = result.levelDef.scene;
			if (isReplay)
				Report(EVENT_REPLAYLEVEL, "level", level);
			else
				Report(EVENT_COMPLETELEVEL, "level",	level);
		}

		

		#endregion

		protected BaseAnalytics () {
			
		}

		

		/// <summary>
		/// Each overload matches one call shape above, so an implementation knows how to pair
		/// positional parameters from the overload that is called.
		/// </summary>
		protected abstract void Report(string evt);
		protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2);
		protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3);
		protected abstract void Report(string evt, string p1, string p2);
		protected abstract void Report(string evt, string p1, int p2);
		protected abstract void Report(string evt, string p1, string p2, string p3);
		protected abstract void Report(string evt, string p1, string p2, int p3);
		protected abstract void Report(string evt, string p1, string p2, AnalyticArg arg1);
		protected abstract void Report(string evt, string p1, string p2, string p3, string p4);
		protected abstract void Report(string evt, string p1, string p2, string p3, int p4);
	}
}
