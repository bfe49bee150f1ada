using System;
using System.Collections.Generic;
using DraneTro.Storage;

namespace DraneTro.Audio
{
	/// <summary>
	/// Players by name and the muting of groups (tags), kept in the storage given to Init. Sound
	/// output is not made here.
	/// </summary>
	public static class Audio
	{
		private static readonly Dictionary<string, AudioPlayer> s_players = new Dictionary<string, AudioPlayer>();
		private static IStorage s_storage;

		public static event Action<string, bool> groupMutedChanged;

		public static void Init(IStorage storage)
		{
			s_storage = storage;
		}

		/// <summary>
		/// The player is made on the first call for its name.
		/// </summary>
		public static AudioPlayer GetPlayer(string name)
		{
			AudioPlayer player;
			if (!s_players.TryGetValue(name, out player))
			{
				s_players.Add(name, player = new AudioPlayer());
			}
			return player;
		}

		public static bool isGroupMuted(string group)
		{
			return s_storage.GetInt("audio.muted." + group, 0) != 0;
		}

		public static void SetGroupMuted(string group, bool muted)
		{
			if (muted == isGroupMuted(group))
			{
				return;
			}
			s_storage.SetInt("audio.muted." + group, muted ? 1 : 0);
			if (groupMutedChanged != null)
			{
				groupMutedChanged(group, muted);
			}
		}
	}

	public sealed class AudioPlayer
	{
		internal AudioPlayer()
		{
		}

		public void Play()
		{
		}
	}
}
