/*
 * Keeps the chosen languages for speech, text and graphics, and maps each to a two-letter folder
 * code used by Data and by the bundle file name. Language bundles are loaded from a Documents
 * folder, and only one bundle is held at a time, cached by its path. The static locaManager, set
 * in Awake, is how Data reaches this; ClearObjects releases the bundle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LocalizationManager: die gewählten Sprachen für Sprachausgabe ("speech"), Texte ("text") und Grafiken ("graphic")
/// und die Sprachpakete (Documents/loca_[Kürzel].unity3d), die heruntergeladen werden.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake wins; it is null until one wakes.
	/// </summary>
	public static LocalizationManager locaManager;
	public static bool chosenNotReadyLanguage;

	public bool needToShowNoLanguageSign = true;

	public LocaManagerEdit.Language speechLanguage = LocaManagerEdit.Language.German;
	public LocaManagerEdit.Language textLanguage = LocaManagerEdit.Language.German;
	public LocaManagerEdit.Language graphicLanguage = LocaManagerEdit.Language.German;

	//Sprachen, die als Paket geladen werden, und die schon geladenen
	public LocaManagerEdit.Language[] bundleLanguages = new LocaManagerEdit.Language[0];
	public List<LocaManagerEdit.Language> readyLanguages = new List<LocaManagerEdit.Language>();

	private AssetBundle bundle;
	private string bundlePath;

	public virtual void Awake()
	{
		locaManager = this;
	}

	/// <summary>
	/// Vor jedem Szenenwechsel: das geladene Sprachpaket freigeben.
	/// </summary>
	public static void ClearObjects()
	{
		if (locaManager != null && locaManager.bundle != null)
		{
			// Unload(false) frees the bundle but keeps assets already loaded from it.
			locaManager.bundle.Unload(false);
			locaManager.bundle = null;
		}
	}

	public virtual void SetContentLanguage(string content, LocaManagerEdit.Language language)
	{
		// Unknown content names are ignored.
		if (content == "speech") speechLanguage = language;
		else if (content == "text") textLanguage = language;
		else if (content == "graphic") graphicLanguage = language;
	}

	private LocaManagerEdit.Language GetContentLanguage(string content)
	{
		if (content == "speech") return speechLanguage;
		if (content == "text") return textLanguage;
		// Any content other than "speech" or "text" is treated as graphics.
		return graphicLanguage;
	}

	public virtual string GetContentPath(string content)
	{
		return GetPathOfLanguage(GetContentLanguage(content));
	}

	public virtual bool IsNone(string content)
	{
		return GetContentLanguage(content) == LocaManagerEdit.Language.None;
	}

	public virtual bool GetContentViaBundle(string content)
	{
		return GetViaBundleOfLanguage(GetContentLanguage(content));
	}

	public virtual AssetBundle GetAssetBundle(string content)
	{
		// English text gives ".../Documents/loca_en.unity3d".
		string path = GetDocumentsPath() + "/loca_" + GetContentPath(content) + ".unity3d";
		// Reloads only when the path changes, unloading the previous bundle first, so at most one
		// bundle is open.
		if (bundle == null || bundlePath != path)
		{
			if (bundle != null) bundle.Unload(false);
			bundle = AssetBundle.CreateFromFile(path);
			bundlePath = path;
		}
		return bundle;
	}

	public virtual bool GetViaBundleOfLanguage(LocaManagerEdit.Language language)
	{
		// A language counts as delivered by bundle only if it is listed in bundleLanguages.
		return System.Array.IndexOf(bundleLanguages, language) > -1;
	}

	public virtual bool GetBundleReady(LocaManagerEdit.Language language)
	{
		return readyLanguages.Contains(language);
	}

	public virtual void SetLanguageReady(LocaManagerEdit.Language language)
	{
		// Keeps the list free of duplicates.
		if (!readyLanguages.Contains(language)) readyLanguages.Add(language);
	}

	public virtual string GetPathOfLanguage(LocaManagerEdit.Language language)
	{
		switch (language)
		{
			case LocaManagerEdit.Language.German: return "ge";
			case LocaManagerEdit.Language.English: return "en";
			case LocaManagerEdit.Language.French: return "fr";
			case LocaManagerEdit.Language.Russian: return "ru";
			case LocaManagerEdit.Language.Spanish: return "es";
			case LocaManagerEdit.Language.Polish: return "pl";
			case LocaManagerEdit.Language.Italian: return "it";
		}
		// None gives an empty code, so UpdateLocaData would look in "Localization//text".
		return string.Empty;
	}

	//wie GUI_LocaDownloadButton: unter Windows neben dem Spiel, sonst in persistentDataPath
	private string GetDocumentsPath()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			// "C:/Game/Game_Data" loses "_Data", giving "C:/Game/Game", and cutting at the last
			// '/' gives "C:/Game", then "/Documents".
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			return path.Substring(0, path.LastIndexOf("/")) + "/Documents";
		}
		return Application.persistentDataPath + "/Documents";
	}
}
