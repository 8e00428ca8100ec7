/*
 * Loads UI strings for one language from a SQLite file into a key-to-text dictionary and serves
 * them by key. Initialize builds the flag-to-language map, opens the database, reads every table
 * name as an available language, then loads the current language's rows from columns K and Q. The
 * current language is the saved preference if it names a table, else the system language if it
 * does, else English. setNewLanguage saves a new choice, reloads the strings and reinitialises the
 * question manager. One instance survives scene loads, and extra copies are destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AliasForMobileDb;

public class localizationManager : MonoBehaviour {
	
	private SqliteDatabase m_sqlDB;

	private static string ALIASSELECTEDLANGUAGE = "asl";

	Dictionary<string, string> m_loc;

	public static localizationManager instance;

	private const string m_queryPart1 = "SELECT * FROM ";
	private const string m_queryTables = "SELECT name FROM sqlite_master WHERE type='table'";

	private static List<string> m_languageTables;

	private Dictionary<string, string> m_flagToLang;

	private bool m_initialized;

	/// <summary>
	/// Must run before getString, since the dictionary is only created by populateLocStrings.
	/// Clearing m_sqlDB first makes getLocFromDb open the database file afresh.
	/// </summary>
	public void Initialize() {
		m_flagToLang = new Dictionary<string, string>();
		populateFlagToLangMapping();

		if (m_sqlDB != null) {
			m_sqlDB  = null;
		}

		getLocFromDb();

		m_initialized = true;
	}


	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this);
		}else if(instance != this) {
			DestroyImmediate(gameObject);
		}
	}
	
	/// <summary>
	/// Falls back to the key itself when it is absent or maps to an empty string, so a missing
	/// translation shows its key.
	/// </summary>
	public string getString(string aKey) {
		string rString = aKey;
		
		if(m_loc.ContainsKey(aKey) && m_loc[aKey].Length>0)
			rString = m_loc[aKey];

		return rString;
	}

	void getLocFromDb() {
		if (m_sqlDB == null) {
			m_sqlDB = new SqliteDatabase("aliasloc.db");
		}

		// Table names must load before strings, because the table to query is chosen from them; a
		// failure in either is only printed.
		try {
			populateLocalizationTables();
			populateLocStrings();
		}
		catch(Exception e) {
			print ("Localization DB int failed: " + e.Message);
		}
	}

	void populateLocStrings() {
		if (m_loc != null) {
			m_loc.Clear();
		} else {
			m_loc = new Dictionary<string, string>();
		}

		string query = m_queryPart1 + getCurrentLanguage();

		DataTable dataTable = m_sqlDB.ExecuteQuery(query);
		for(int i = 0; i < dataTable.Rows.Count; ++i) {
			DataRow row = dataTable.Rows[i];
			// Add throws on a duplicate key, which the callers' catch blocks report.
			m_loc.Add((string)row["K"], (string)row["Q"]);
		}
	}
	
	/// <summary>
	/// Returns 0 when the language is already saved or names a table, -1 when it names no table,
	/// and -2 if reloading throws. An unknown name is saved as the default text, so
	/// getCurrentLanguage then falls back to the system language or English.
	/// </summary>
	public int setNewLanguage(string aString) {
		int returnCode = -1;
		if (PlayerPrefs.GetString(ALIASSELECTEDLANGUAGE, "language not set").Equals(aString) == false) {
			string selectedLanguage = "language not set";

			if(m_languageTables.Exists(s => s.Equals(aString)) == true) {
				selectedLanguage = aString;
				returnCode =  0;
			} 

			PlayerPrefs.SetString(ALIASSELECTEDLANGUAGE, selectedLanguage);
			// The saved question is an id of the old language's table, so the next round starts anew.
			PlayerPrefs.DeleteKey(singleHandler.KLASTQUESTION);
			try {
				populateLocStrings();
				questionManager.instance.Initialize();
			}
			catch(Exception e) {
				print (e.Message);
				returnCode = -2;
			}
		}else{
			returnCode=  0;
		}
		return returnCode;
	}

	public static string getCurrentLanguage() {
		string toReturn = string.Empty;
		string selectedLang = PlayerPrefs.GetString(ALIASSELECTEDLANGUAGE, "language not set");
		// For example, a saved German with no German table, on a system set to French that has a
		// table, yields French.
		if (m_languageTables.Exists(s => s.Equals(selectedLang)) == true) {
			toReturn = selectedLang;
		} else if (m_languageTables.Exists(s => s.Equals(Application.systemLanguage.ToString())) == true) {
			toReturn = Application.systemLanguage.ToString();
		} else {
			toReturn = SystemLanguage.English.ToString();
		}

		return toReturn;
	}

	void populateLocalizationTables() {

		if (m_languageTables == null) {
			m_languageTables = new List<string>();
		}

		// Every table in the database counts as a language, so a table name must equal a
		// SystemLanguage name for the fallbacks to pick it.
		DataTable dataTable = m_sqlDB.ExecuteQuery(m_queryTables);
		for(int i = 0; i < dataTable.Rows.Count; ++i) {
			DataRow row = dataTable.Rows[i];
			m_languageTables.Add((string)row["name"]);
		}
	}

	private void populateFlagToLangMapping() {
		m_flagToLang.Clear();
		m_flagToLang.Add("Toggle_en", SystemLanguage.English.ToString());
		m_flagToLang.Add("Toggle_de", SystemLanguage.German.ToString());
		m_flagToLang.Add("Toggle_fr", SystemLanguage.French.ToString());
		m_flagToLang.Add("Toggle_cn", SystemLanguage.Chinese.ToString());
		m_flagToLang.Add("Toggle_ru", SystemLanguage.Russian.ToString());
		m_flagToLang.Add("Toggle_fi", SystemLanguage.Finnish.ToString());
		m_flagToLang.Add("Toggle_se", SystemLanguage.Swedish.ToString());
		m_flagToLang.Add("Toggle_it", SystemLanguage.Italian.ToString());
		m_flagToLang.Add("Toggle_jp", SystemLanguage.Japanese.ToString());
		m_flagToLang.Add("Toggle_dk", SystemLanguage.Danish.ToString());
		m_flagToLang.Add("Toggle_pl", SystemLanguage.Polish.ToString());
		m_flagToLang.Add("Toggle_nl", SystemLanguage.Dutch.ToString());
		m_flagToLang.Add("Toggle_lv", SystemLanguage.Latvian.ToString());
		m_flagToLang.Add("Toggle_is", SystemLanguage.Icelandic.ToString());
		m_flagToLang.Add("Toggle_nr", SystemLanguage.Norwegian.ToString());	// norwegian
		m_flagToLang.Add("Toggle_ro", SystemLanguage.Romanian.ToString());
	}

	/// <summary>
	/// A null map means Initialize has not run, so it runs here and loads the database too; unknown
	/// flag names map to English.
	/// </summary>
	public string getLanguageForFlagName(string aFlagName) {
		if (m_flagToLang == null) {
			Initialize();
		}

		string lanResult = SystemLanguage.English.ToString();
		if (m_flagToLang.ContainsKey(aFlagName) == true) {
			lanResult = m_flagToLang[aFlagName];
		}

		print(aFlagName + " to " + lanResult + "   <--------------");
		return lanResult;
	}

	public bool isInitalized() {
		return m_initialized;
	}

	public string getSelectedLanguage() {
		return PlayerPrefs.GetString(ALIASSELECTEDLANGUAGE, "English");
	}
}
