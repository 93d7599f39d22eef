// A stand-in for the engine's saved-game store: the keys are kept in memory; Save writes each one
// with its type to PlayerPrefs.txt in the working folder, and the first use reads that file back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string Path = "PlayerPrefs.txt";
		static Dictionary<string, object> keys;

		static Dictionary<string, object> Keys {
			get {
				if (keys != null) return keys;
				keys = new Dictionary<string, object> ();
				if (File.Exists (Path))
					foreach (var line in File.ReadAllLines (Path)) {
						var part = line.Split ('\t', 3);
						keys[part[0]] = part[1] == nameof (Int32) ? int.Parse (part[2])
							: part[1] == nameof (Single) ? float.Parse (part[2], CultureInfo.InvariantCulture)
							: part[2];
					}
				return keys;
			}
		}

		// A missing key, or one saved with another type, reads as the empty value.
		static T Get<T> (string key, T empty) => Keys.TryGetValue (key, out var value) && value is T t ? t : empty;

		public static int GetInt (string key) => Get (key, 0);
		public static float GetFloat (string key) => Get (key, 0f);
		public static string GetString (string key) => Get (key, "");
		public static void SetInt (string key, int value) => Keys[key] = value;
		public static void SetFloat (string key, float value) => Keys[key] = value;
		public static void SetString (string key, string value) => Keys[key] = value;
		public static bool HasKey (string key) => Keys.ContainsKey (key);
		public static void DeleteAll () => Keys.Clear ();

		public static void Save () => File.WriteAllLines (Path, Keys.Select (k =>
			k.Key + "\t" + k.Value.GetType ().Name + "\t" + Convert.ToString (k.Value, CultureInfo.InvariantCulture)));
	}
}
