using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The player's language, from the system's culture, and the game's texts in French and English.
/// </summary>
public class i18n {
	private static i18n instance = null;
	Dictionary<string, string[]> translations = new Dictionary<string, string[]> {
		{ "CONNECT", new[] { "Connexion", "Sign in" } },
		{ "DISCONNECT", new[] { "Déconnexion", "Sign out" } },
	};
	static public i18n GetInstance() {
		if (instance == null) instance = new i18n();
		return instance;
	}

	public string GetLangue() {
		return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr" ? "fr" : "en";
	}
	public string getTranslation(string key) {
		return translations[key][GetLangue() == "fr" ? 0 : 1];
	}
}
