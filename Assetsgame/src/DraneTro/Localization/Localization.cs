using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using DraneTro.Async;

namespace DraneTro.Localization
{
	/// <summary>
	/// Texts by key in the current language, from a JSON table {"en": {"KEY": "text {name}"}, ...}.
	/// The language is an atom, so an atom whose getter localizes follows a language switch.
	/// </summary>
	public static class Localization
	{
		private static Dictionary<string, Dictionary<string, string>> s_table = new Dictionary<string, Dictionary<string, string>>();
		private static readonly Atom<string> s_language = Atom.Value<string>(null);

		public static string[] languages
		{
			get { return s_table.Keys.ToArray(); }
		}

		public static string language
		{
			get { return s_language.value; }
			set { s_language.value = value; }
		}

		/// <summary>
		/// Replaces the table; the language stays if the table has it, else it becomes the table's
		/// first one.
		/// </summary>
		public static void Load(string json)
		{
			s_table = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(json);
			if (language == null || !s_table.ContainsKey(language))
			{
				language = s_table.Keys.First();
			}
		}

		/// <summary>
		/// args are name, value pairs: "{name}" in the text becomes the value. A key missing from
		/// the table reads as the key itself.
		/// </summary>
		public static string Localize(string key, params object[] args)
		{
			Dictionary<string, string> texts;
			string text;
			if (language == null || !s_table.TryGetValue(language, out texts) || !texts.TryGetValue(key, out text))
			{
				text = key;
			}
			for (var i = 0; i + 1 < args.Length; i += 2)
			{
				text = text.Replace("{" + args[i] + "}", Convert.ToString(args[i + 1], CultureInfo.InvariantCulture));
			}
			return text;
		}
	}
}
