/*
 * Builds server folder URLs by joining ServerURL with a folder name, and maps each MarketName to a
 * store link prefix.
 */
using UnityEngine;

public class MarketSettings {

	public static string[] MarketPrefixs = { "https://play.google.com/store/apps/details?id=", "https://itunes.apple.com/ru/app/", string.Empty };
	public static string ServerURL = "http://config-server.example/";
	public static string ConfigFolder = "config/";
	public static string BannersFolder =  "banners/";
	public static string OtherAppFolder = "otherApp/";
	public static string IconFolder = "icon/";

	/// <summary>
	/// Recomputed on every read, so runtime changes to ServerURL or a folder name take effect at
	/// once.
	/// </summary>
	public static string Config {
		get {
			return ServerURL + ConfigFolder;
		}
	}

	public static string Banners {
		get {
			return ServerURL + BannersFolder;
		}
	}

	public static string OtherApp {
		get {
			return ServerURL + OtherAppFolder;
		}
	}

	public static string Icon {
		get {
			return ServerURL + IconFolder;
		}
	}

	public static string GetMarketPrefix(MarketName market){
		// The MarketPrefixs order must match these cases: google 0, ios 1, amazon 2.
		switch (market) {
		case MarketName.google:
			return MarketPrefixs [0];
		case MarketName.ios:
			return MarketPrefixs [1];
		case MarketName.amazon:
			return MarketPrefixs [2];
		}
		// Any other MarketName value returns an empty prefix.
		return string.Empty;
	}

	
}
