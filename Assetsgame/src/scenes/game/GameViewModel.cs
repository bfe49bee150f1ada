/*
 * Bundles the game screen's data for its view. GameViewModel holds the sub-view-models for
 * checkpoint, chest, query, gold and joystick, plus the jump, settings and backpack callbacks, and
 * the constructor assigns each of them. GameChestViewModel keeps the chest title and unlocked flag
 * in atoms that its setters write, and forwards an unlock click only when a handler is set.
 */
using System;
using Assets.game.views.currencies;
using Assets.game.views.game;

namespace Assets.game.scenes.game
{
	internal class GameViewModel : IGameViewModel
	{
		#region Public properties
		public Action onSettingsClick { get; set; }
		public IGameCheckpointViewModel checkpoint { get; set; }
		public IGameChestViewModel cleaning { get; set; }
		public IGameChestViewModel chest { get; set; }
		public IGameQueryViewModel query { get; set; }
		public Action onBackpackClick { get; set; }
		public Action onJump { get; set; }
		public ICurrencyModel gold { get; set; }
		public IGameJoystickViewModel joystick { get; set; }
		#endregion

		#region Constructors
		public GameViewModel(IGameCheckpointViewModel checkpoint, IGameChestViewModel chest, IGameQueryViewModel query,
			ICurrencyModel gold, IGameJoystickViewModel joystick, Action onJump, Action onSettingsClick, Action onBackpackClick)
		{
			this.checkpoint = checkpoint;
			this.chest = chest;
			this.query = query;
			this.gold = gold;
			this.joystick = joystick;
			this.onJump = onJump;
			this.onSettingsClick = onSettingsClick;
			this.onBackpackClick = onBackpackClick;
		}
		#endregion
	}

	/// <summary>
	/// Holds chest state as atoms. The public properties start out bound to the private atoms, so
	/// SetTitle reaches the view unless a caller reassigns title; no view reads unlocked.
	/// </summary>
	internal class GameChestViewModel : IGameChestViewModel
	{
		#region Fields
		private DraneTro.Async.Atom<string> m_title = DraneTro.Async.Atom.Value<string>(null);
		private DraneTro.Async.Atom<bool> m_unlocked = DraneTro.Async.Atom.Value(false);
		#endregion

		#region Public properties
		public DraneTro.Async.IAtom<string> title { get; set; }
		public DraneTro.Async.IAtom<bool> unlocked { get; set; }
		public Action onUnlock { get; set; }
		#endregion

		#region Constructors
		public GameChestViewModel()
		{
			title = m_title;
			unlocked = m_unlocked;
		}

		/// <summary>
		/// The chained this() call binds both atoms first. The title property is then replaced by
		/// the caller's atom, so afterwards SetTitle writes a private atom the view no longer
		/// reads, while unlocked stays bound.
		/// </summary>
		public GameChestViewModel(DraneTro.Async.IAtom<string> title, Action onUnlock) : this()
		{
			this.title = title;
			this.onUnlock = onUnlock;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Does nothing when no onUnlock handler is set.
		/// </summary>
		public void OnUnlockClick()
		{
			if(onUnlock != null)
				onUnlock.Invoke();
		}

		public void SetUnlocked(bool unlocked)
		{
			// Only the private atom is written, so a caller that assigned its own unlocked atom
			// never sees this value.
			m_unlocked.value = unlocked;
		}

		public void SetTitle(string key)
		{
			// The key is localized once, at this call. The stored text is not updated again unless
			// SetTitle is called again.
			m_title.value = DraneTro.Localization.Localization.Localize(key);
		}
		#endregion
	}
}
