using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's shared state, reached through Singleton&lt;HKMonoDevelopSingleton&gt;.Instance.
/// </summary>
public class HKMonoDevelopSingleton {

	public enum GameName {
		Original,
		PetKaraoke,
	}

	public GameObject ageGateObject;
	public string ageGateMethod;
	public bool isAgeBelow;
	public string coinNumber;
	public bool isStoreScreenActive;
	public bool isLifePurchaseScreenActive;
	public string eventName;
	public Dictionary<string, string> reportParam;
	public Dictionary<string, object> reportParamFacebook = new Dictionary<string, object> ();
	public int numberOfMail;
	public int presentLevel;
	public IDictionary _LocalizationData;
	public string systemLanguageIs;
	public GameName currentGameName;

	public HKMonoDevelopSingleton () {
		TextAsset bindata = (TextAsset)Resources.Load ("GameData/HKLocalizationData", typeof(TextAsset));
		_LocalizationData = (IDictionary)MiniJSONOriginal.Json.Deserialize (bindata.text);
		systemLanguageIs = Application.systemLanguage.ToString ();
	}

	/// <summary>
	/// The name that the PetKaraoke edition gives this character; the name unchanged where the
	/// "PrettyPetNames" table has none.
	/// </summary>
	public string PrettyPetCharacterName (string name) {
		IDictionary prettyNames = _LocalizationData["PrettyPetNames"] as IDictionary;
		if (prettyNames != null && prettyNames.Contains (name)) {
			return (string)prettyNames[name];
		}
		return name;
	}
}
