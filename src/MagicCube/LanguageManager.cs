using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using MoreMountains.Tools;

namespace MagicCube
{
	// The texts of the game by key, from a JSON object.
	public class LanguageManager : PersistentSingleton<LanguageManager>
	{
		public TextAsset languageData;
		private Dictionary<string, string> texts;

		// An unknown key returns the key.
		public string getLanguage(string key)
		{
			if (texts == null)
			{
				texts = JsonSerializer.Deserialize<Dictionary<string, string>>(languageData.text);
			}
			string text;
			return key != null && texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
