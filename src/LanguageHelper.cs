/*
 * Reads Unity's Application.systemLanguage and returns an uppercase two-letter language code for
 * it, using one switch that has a return in every case.
 */
using UnityEngine;

public class LanguageHelper {
	public static string Get2LetterISOCodeFromSystemLanguage() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Afrikaans: 		return "AF"; 
		case SystemLanguage.Arabic: 		return "AR"; 
		case SystemLanguage.Basque: 		return "EU"; 
		case SystemLanguage.Belarusian: 	return "BY"; 
		case SystemLanguage.Bulgarian: 		return "BG"; 
		case SystemLanguage.Catalan: 		return "CA"; 
		// All three Chinese variants give "ZH", so the result cannot tell simplified from
		// traditional.
		case SystemLanguage.Chinese: 		return "ZH"; 
		case SystemLanguage.ChineseSimplified: 	return "ZH";
		case SystemLanguage.ChineseTraditional: return "ZH";
		case SystemLanguage.Czech: 			return "CS"; 
		case SystemLanguage.Danish: 		return "DA"; 
		case SystemLanguage.Dutch: 			return "NL"; 
		case SystemLanguage.English: 		return "EN"; 
		case SystemLanguage.Estonian: 		return "ET"; 
		case SystemLanguage.Faroese: 		return "FO"; 
		case SystemLanguage.Finnish: 		return "FI"; 
		case SystemLanguage.French: 		return "FR"; 
		case SystemLanguage.German: 		return "DE"; 
		case SystemLanguage.Greek: 			return "EL"; 
		// Hebrew returns "IW" and Indonesian returns "IN", not "HE" or "ID", so code that compares
		// against the result must use these exact strings.
		case SystemLanguage.Hebrew: 		return "IW"; 
		case SystemLanguage.Hungarian: 		return "HU"; 
		case SystemLanguage.Icelandic: 		return "IS"; 
		case SystemLanguage.Indonesian: 	return "IN"; 
		case SystemLanguage.Italian: 		return "IT"; 
		case SystemLanguage.Japanese: 		return "JA"; 
		case SystemLanguage.Korean: 		return "KO"; 
		case SystemLanguage.Latvian: 		return "LV"; 
		case SystemLanguage.Lithuanian: 	return "LT"; 
		case SystemLanguage.Norwegian: 		return "NO"; 
		case SystemLanguage.Polish: 		return "PL"; 
		case SystemLanguage.Portuguese: 	return "PT"; 
		case SystemLanguage.Romanian: 		return "RO";
		case SystemLanguage.Russian: 		return "RU"; 
		case SystemLanguage.SerboCroatian: 	return "SH";
		case SystemLanguage.Slovak: 		return "SK"; 
		case SystemLanguage.Slovenian: 		return "SL";
		case SystemLanguage.Spanish: 		return "ES";
		case SystemLanguage.Swedish: 		return "SV"; 
		case SystemLanguage.Thai: 			return "TH";
		case SystemLanguage.Turkish: 		return "TR";
		case SystemLanguage.Ukrainian: 		return "UK";
		// Unknown returns "EN", and so does any language without its own case through the default
		// branch, so the method never returns null or an empty string.
		case SystemLanguage.Unknown: 		return "EN";
		case SystemLanguage.Vietnamese: 	return "VI";		
		default : return "EN";
		}
	}
}
