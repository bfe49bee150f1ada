/*
 * Prefixes each key with the store's name and a dot before passing it to PlayerPrefs, so stores
 * with different names never share a key.
 */
using System.Globalization;
using UnityEngine;

namespace DraneTro.Storage
{
	/// <summary>
	/// Device-only values in the engine's PlayerPrefs, each key prefixed with the store's name.
	/// </summary>
	public sealed class PlayerPrefsStorage : IStorage
	{
		private readonly string m_prefix;

		public PlayerPrefsStorage(string name)
		{
			// For example, a store named "prefs" keeps key "lang" as "prefs.lang".
			m_prefix = name + ".";
		}

		public bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(m_prefix + key);
		}

		public int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(m_prefix + key, defaultValue);
		}

		public void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(m_prefix + key, value);
		}

		// PlayerPrefs floats are kept as invariant strings.
		public float GetFloat(string key, float defaultValue)
		{
			// The null default marks an absent key, and then defaultValue is returned.
			var value = PlayerPrefs.GetString(m_prefix + key, null);
			return value != null ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public void SetFloat(string key, float value)
		{
			PlayerPrefs.SetString(m_prefix + key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(m_prefix + key, defaultValue);
		}

		public void SetString(string key, string value)
		{
			PlayerPrefs.SetString(m_prefix + key, value);
		}

		public void Save()
		{
			// Flushes all PlayerPrefs, not only this store's keys.
			PlayerPrefs.Save();
		}
	}
}
