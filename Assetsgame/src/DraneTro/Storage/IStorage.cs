namespace DraneTro.Storage
{
	/// <summary>
	/// Values kept by key; a key never written reads as the given default.
	/// </summary>
	public interface IStorage
	{
		bool HasKey(string key);
		int GetInt(string key, int defaultValue);
		void SetInt(string key, int value);
		float GetFloat(string key, float defaultValue);
		void SetFloat(string key, float value);
		string GetString(string key, string defaultValue);
		void SetString(string key, string value);
		void Save();
	}
}
