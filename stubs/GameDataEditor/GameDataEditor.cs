// Replacement for the Game Data Editor runtime: reads the game's data file (JSON, one entry a key,
// its schema under "_gdeSchema") from Resources, and builds the game's data classes from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor {
	public static class GDEDataManager {
		public static Dictionary<string, object> DataDictionary { get; private set; }

		/// <summary>Loads the file afresh; objects built before are dropped.</summary>
		public static bool Init (string dataFilePath) {
			TextAsset file = Resources.Load<TextAsset> (dataFilePath);
			if (file == null) return false;
			using (JsonDocument doc = JsonDocument.Parse (file.text))
				DataDictionary = (Dictionary<string, object>)Read (doc.RootElement);
			DictionaryExtensions.built.Clear ();
			return true;
		}

		static object Read (JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object: return e.EnumerateObject ().ToDictionary (p => p.Name, p => Read (p.Value));
			case JsonValueKind.Array: return e.EnumerateArray ().Select (Read).ToList ();
			case JsonValueKind.String: return e.GetString ();
			case JsonValueKind.Number: return e.GetDouble ();
			default: return e.ValueKind == JsonValueKind.True;
			}
		}

		/// <summary>The keys of that schema, in file order.</summary>
		public static bool GetAllDataKeysBySchema (string schema, out List<string> keys) {
			keys = DataDictionary.Where (p => Equals (((Dictionary<string, object>)p.Value) ["_gdeSchema"], schema)).Select (p => p.Key).ToList ();
			return keys.Count > 0;
		}
	}

	public static class DictionaryExtensions {
		internal static Dictionary<string, object> built = new Dictionary<string, object> ();

		/// <summary>Builds T from the entry's fields by name, a list of keys as a list of those
		/// entries; one object a key, so that a change is seen by every later reader.</summary>
		public static bool TryGetCustom<T> (this Dictionary<string, object> dict, string key, out T data) {
			data = (T)Build (dict, key, typeof (T));
			return data != null;
		}

		static object Build (Dictionary<string, object> dict, string key, Type type) {
			object o, entry;
			if (built.TryGetValue (key, out o)) return o;
			if (!dict.TryGetValue (key, out entry)) return null;
			built [key] = o = Activator.CreateInstance (type);
			Dictionary<string, object> fields = (Dictionary<string, object>)entry;
			foreach (var f in type.GetFields ()) {
				object v;
				if (f.Name == "Key") f.SetValue (o, key);
				else if (fields.TryGetValue (f.Name, out v)) f.SetValue (o, Field (dict, v, f.FieldType));
			}
			return o;
		}

		static object Field (Dictionary<string, object> dict, object v, Type type) {
			if (type == typeof (string) || type.IsPrimitive) return Convert.ChangeType (v, type, CultureInfo.InvariantCulture);
			if (!type.IsGenericType) return Build (dict, (string)v, type);
			IList list = (IList)Activator.CreateInstance (type);
			foreach (object k in (List<object>)v) list.Add (Build (dict, (string)k, type.GetGenericArguments () [0]));
			return list;
		}
	}
}
