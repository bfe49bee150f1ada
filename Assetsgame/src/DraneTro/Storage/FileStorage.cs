/*
 * Keeps every value as an invariant-culture string in one dictionary. The dictionary is loaded
 * from the JSON file when the store is made and written back whole on each Set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace DraneTro.Storage
{
	/// <summary>
	/// The player's progress in one JSON file, read when the store is made. Each change is written
	/// at once, so nothing is lost when the program stops without a Save.
	/// </summary>
	public sealed class FileStorage : IStorage
	{
		private readonly string m_path;
		/// <summary>
		/// Ints and floats are parsed back from their strings, so a non-numeric value stored with
		/// SetString makes GetInt or GetFloat throw FormatException.
		/// </summary>
		private readonly Dictionary<string, string> m_values;

		public FileStorage(string path)
		{
			m_path = path;
			m_values = File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}

		public bool HasKey(string key)
		{
			return m_values.ContainsKey(key);
		}

		public int GetInt(string key, int defaultValue)
		{
			string value;
			return m_values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public float GetFloat(string key, float defaultValue)
		{
			string value;
			return m_values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public void SetFloat(string key, float value)
		{
			// The "R" format round-trips the float, so GetFloat returns the same value.
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public string GetString(string key, string defaultValue)
		{
			string value;
			return m_values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public void SetString(string key, string value)
		{
			Set(key, value);
		}

		public void Save()
		{
			// The folder is created first, so a progress path inside a missing folder still saves.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_path)));
			File.WriteAllText(m_path, JsonSerializer.Serialize(m_values));
		}

		private void Set(string key, string value)
		{
			m_values[key] = value;
			// Each change rewrites the whole file, so the cost of a Set grows with the number of
			// keys.
			Save();
		}
	}
}
