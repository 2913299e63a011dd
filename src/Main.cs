using System.Collections.Generic;
using GameDataEditor;
/// <summary>
/// The one entry to the game data, loaded from Resources/gde_data on first use.
/// </summary>
public class Main {
	static Main sington;

	public static Main Sington () {
		if (sington == null) {
			sington = new Main ();
			GDEDataManager.Init ("gde_data");
		}
		return sington;
	}

	public GDEUserDataData GetUserData () {
		GDEUserDataData user;
		GDEDataManager.DataDictionary.TryGetCustom ("UserData", out user);
		return user;
	}

	public List<string> GetKeysBySchema (string schema) {
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema (schema, out keys);
		return keys;
	}

	public Dictionary<string, object> GetGameDate () {
		return GDEDataManager.DataDictionary;
	}
}
