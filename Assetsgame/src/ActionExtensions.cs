using System;

// In the game's root namespace so every view and model under it sees these without a using.
namespace Assets.game
{
	public static class ActionExtensions
	{
		/// <summary>
		/// Invokes action unless it is null.
		/// </summary>
		public static void TryInvoke(this Action action)
		{
			if (action != null)
			{
				action();
			}
		}

		public static void TryInvoke<T>(this Action<T> action, T arg)
		{
			if (action != null)
			{
				action(arg);
			}
		}
	}
}
