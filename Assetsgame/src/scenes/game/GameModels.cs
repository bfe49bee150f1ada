/*
 * Simple view models that the level screens bind to: a tip with a localized title and message,
 * joystick input, the checkpoint gold text, the lose and pause panels, a chest, and the item and
 * currency cells of a backpack. Most of them only hold values and callbacks that the caller passes
 * in. The tip is the only one with mutable atoms of its own, and the checkpoint text is derived
 * from a gold atom.
 */
using System;
using Assets.game.views.chest;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.game;
using Assets.game.views.gameLose;
using DraneTro.Async;
using UnityEngine;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.game
{
	/// <summary>
	/// The tip shown in a level; title and message are set as localization keys.
	/// </summary>
	internal class GameQueryViewModel : IGameQueryViewModel
	{
		/// <summary>
		/// The tip starts empty with id 0 and changes only through the setters below.
		/// </summary>
		private readonly Atom<string> m_title = Atom.Value(string.Empty);
		private readonly Atom<string> m_message = Atom.Value(string.Empty);
		private readonly Atom<int> m_id = Atom.Value(0);

		public IAtom<string> title { get { return m_title; } }
		public IAtom<string> message { get { return m_message; } }
		public IAtom<int> id { get { return m_id; } }

		public void SetID(int id)
		{
			m_id.value = id;
		}

		public void SetTitle(string key)
		{
			// The key is localized when it is set, so a later language change does not update a
			// tip already on screen.
			m_title.value = Localization.Localize(key);
		}

		public void SetMessage(string key)
		{
			m_message.value = Localization.Localize(key);
		}
	}

	internal class GameJoystickViewModel : IGameJoystickViewModel
	{
		public GameJoystickViewModel(Action<Vector2> onMove)
		{
			this.onMove = onMove;
		}

		public Action<Vector2> onMove { get; private set; }
	}

	internal class GameCheckpointViewModel : IGameCheckpointViewModel
	{
		public GameCheckpointViewModel(IAtom<int> gold)
		{
			// The text is recomputed from the given gold atom, so it follows changes to that atom.
			this.gold = Atom.Func(() => gold.value.ToString());
		}

		public IAtom<string> gold { get; private set; }
	}

	internal class GameLose : IGameLose
	{
		private readonly Action m_onRelive;
		private readonly Action m_onReplay;
		private readonly Action m_onQuit;

		/// <summary>
		/// Each button method below calls its callback directly, so all three callbacks must be
		/// given.
		/// </summary>
		public GameLose(IAtom<string> levelNum, ICollectionItems backpack, Action onRelive, Action onReplay, Action onQuit)
		{
			this.levelNum = levelNum;
			this.backpack = backpack;
			m_onRelive = onRelive;
			m_onReplay = onReplay;
			m_onQuit = onQuit;
		}

		public IAtom<string> levelNum { get; private set; }
		public ICollectionItems backpack { get; private set; }

		public void OnRelive()
		{
			m_onRelive();
		}

		public void OnReplay()
		{
			m_onReplay();
		}

		public void OnQuit()
		{
			m_onQuit();
		}
	}

	/// <summary>
	/// A mutable holder; the caller assigns the backpack and the button actions after construction.
	/// </summary>
	internal class GamePauseViewModel : IGamePauseViewModel
	{
		public ICollectionItems backpack { get; set; }
		public Action onResume { get; set; }
		public Action onExit { get; set; }
		public Action onReplay { get; set; }
		public Action onOptions { get; set; }
	}

	internal class ChestModel : IChestModel
	{
		public ChestModel(ICollectionItems items, Action onGrab)
		{
			this.items = items;
			this.onGrab = onGrab;
		}

		public ICollectionItems items { get; private set; }
		public Action onGrab { get; private set; }
	}

	internal class CollectionCurrencyViewModel : ICollectionCurrencyViewModel
	{
		public string key { get; set; }
		public IAtom<int> amount { get; set; }
		public IAtom<string> type { get; set; }
	}

	/// <summary>
	/// An item shown in a backpack or a chest; tapping it does what onTap says.
	/// </summary>
	internal class CollectionKnifeViewModel : ICollectionKnifeViewModel
	{
		/// <summary>
		/// Every atom is taken ready-made, so whether a cell ever changes depends on the atoms the
		/// caller passes.
		/// </summary>
		public CollectionKnifeViewModel(string key, IAtom<KnifeState> state, IAtom<string> price, IAtom<string> rarity,
			IAtom<Sprite> sprite, IAtom<string> requirement, Action onTap)
		{
			this.key = key;
			this.state = state;
			this.price = price;
			this.rarity = rarity;
			this.sprite = sprite;
			this.requirement = requirement;
			this.onTap = onTap;
		}

		public string key { get; private set; }
		public IAtom<Sprite> sprite { get; private set; }
		public IAtom<string> rarity { get; private set; }
		public IAtom<KnifeState> state { get; private set; }
		public IAtom<string> price { get; private set; }
		public IAtom<string> requirement { get; private set; }
		public Action onTap { get; private set; }
	}

	/// <summary>
	/// The gold counter of a level.
	/// </summary>
	internal class CurrencyModel : ICurrencyModel
	{
		/// <summary>
		/// Name and visibility are fixed values, while amount is the caller's atom and shows its
		/// changes.
		/// </summary>
		public CurrencyModel(string name, IAtom<int> amount, bool visible)
		{
			this.name = Atom.Value(name);
			this.amount = amount;
			this.visible = Atom.Value(visible);
		}

		public IAtom<bool> visible { get; private set; }
		public IAtom<string> name { get; private set; }
		public IAtom<int> amount { get; private set; }
		/// <summary>
		/// These particle callbacks can be set by others and are never called from this class.
		/// </summary>
		public Action onParticleDestroyed { get; set; }
		public Action onParticlesStop { get; set; }

		/// <summary>
		/// The level's counter leads nowhere: the store is not opened from a level.
		/// </summary>
		public void OnAddClick()
		{
		}
	}
}
