/*
 * Downloads a localization bundle for one language and stores it in a Documents folder through a
 * chain of modal dialogs. A click opens the requester. StartDownload then shows an error when
 * offline, reuses a bundle already on disk, or starts a web request whose progress Update polls
 * each frame. Data.blockMenuInput is raised while these dialogs are up and cleared only in
 * DownloadComplete, which also marks the language ready and hides this button.
 */
using System;
using System.IO;
using U3DXT.iOS.Native.StoreKit;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class GUI_LocaDownloadButton : MonoBehaviour
{
	public bool speech;
	public bool over;
	public bool touchBeganHere;
	public float time;
	public float timer;
	public Plane_Button_Feedback highlighting;
	public int currentLanguage;
	public string url;
	public string pathShort;
	public LocaManagerEdit.Language language;
	public GUI_LocaTestButton locaButton;
	public string path;
	public float downloadProgress;
	public bool downloadActive;
	public GameObject requester;
	public GameObject plane;
	public GUIText textPanel;
	public GUIText progressPanel;
	public string progressText;
	public GameObject errorRequester;
	public string[] productIDs;
	public string productID_base;
	public string productID;
	public bool initializeComplete;
	public bool initializationComplete;
	public SKDownload[] activeDownload;
	public WWW downloadWWW;
	public string serverPath;
	public bool skip;

	public GUI_LocaDownloadButton() 
	{
		time = 2;
	}

	public virtual void Start (
			) 
	{
		progressPanel.gameObject.SetActive(false);
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			// On Windows, five characters are dropped from the end of the data path and then
			// everything from the last slash, leaving the folder that contains the data folder.
			// Other platforms use the persistent data path.
			path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf("/"));
		}
		else
		{
			path = Application.persistentDataPath;
		}
		print("XXXXXXXXXXXXXXXXXX " + path + "/Documents/loca_");
		if ((bool)gameObject.GetComponent(typeof(Plane_Button_Feedback)))
		{
			highlighting = (Plane_Button_Feedback)gameObject.GetComponent(typeof(Plane_Button_Feedback));
		}
	}

	public virtual void Update (
			) 
	{
		if (downloadActive)
		{
			// Progress is truncated to a whole percent, so 0.456 shows as 45%.
			int percent = (int)(downloadWWW.progress * 100);
			progressPanel.text = progressText + " " + percent + "%";
			// Success needs a finished request with no error and progress above 0.99. A finished
			// request that fails either condition goes to DownloadFailed.
			if (downloadWWW.isDone && downloadWWW.error == null && !(downloadWWW.progress <= 0.99f))
			{
				DownloadComplete();
			}
			else
			{
				if (downloadWWW.isDone)
				{
					DownloadFailed();
				}
			}
		}
	}

	public virtual void Init (
			) 
	{
		print("Init");
		string[] repid = new string[1];
		repid[0] = productIDs[0];
	}

	public virtual void StartDownload (
			) 
	{
		// When offline, the requester is swapped for the error dialog and menu input stays
		// blocked.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			requester.SetActive(false);
			progressPanel.gameObject.SetActive(false);
			Data.blockMenuInput = true;
			errorRequester.SetActive(true);
			plane.SetActive(true);
			downloadActive = false;
		}
		else if (LocalizationManager.locaManager.GetViaBundleOfLanguage(language) && File.Exists(path + "/Documents/loca_" + LocalizationManager.locaManager.GetPathOfLanguage(language) + ".unity3d"))
		{
			// For a bundle language whose file is already present, skip tells DownloadComplete not
			// to read a response or rewrite the file.
			skip = true;
			requester.SetActive(false);
			DownloadComplete();
		}
		else
		{
			downloadWWW = new WWW(serverPath + "loca_" + LocalizationManager.locaManager.GetPathOfLanguage(language) + ".unity3d");
			downloadActive = true;
			progressPanel.gameObject.SetActive(true);
			progressText = "Download... \n\n";
			requester.SetActive(false);
			Data.blockMenuInput = true;
			plane.SetActive(true);
		}
	}

	public virtual void OnMouseUp (
			) 
	{
		// Clicks are ignored while a menu dialog holds input.
		if (!Data.blockMenuInput)
		{
			if (!initializeComplete)
			{
				initializeComplete = true;
			}
			StartRequester();
		}
	}

	public virtual void StartRequester (
			) 
	{
		plane.SetActive(true);
		requester.SetActive(true);
		Data.blockMenuInput = true;
	}

	public virtual void StartDownload2 (
			) 
	{
		requester.SetActive(false);
		textPanel.gameObject.SetActive(true);
		downloadActive = true;
		downloadProgress = 0;
	}

	public virtual void DownloadFailed (
			) 
	{
		downloadActive = false;
		progressPanel.gameObject.SetActive(false);
		errorRequester.SetActive(true);
		plane.SetActive(true);
		Data.blockMenuInput = true;
	}

	public virtual void DownloadComplete (
			) 
	{
		// Writes only when skipping or when the response has bytes. The old file is deleted before
		// the new bytes are written, and skip is reset for the next run.
		if (skip || downloadWWW.bytes != null)
		{
			if (!Directory.Exists(path + "/Documents"))
			{
				Directory.CreateDirectory(path + "/Documents");
			}
			if (!skip && File.Exists(path + "/Documents/loca_" + LocalizationManager.locaManager.GetPathOfLanguage(language) + ".unity3d"))
			{
				File.Delete(path + "/Documents/loca_" + LocalizationManager.locaManager.GetPathOfLanguage(language) + ".unity3d");
			}
			if (!skip)
			{
				File.WriteAllBytes(path + "/Documents/loca_" + LocalizationManager.locaManager.GetPathOfLanguage(language) + ".unity3d", downloadWWW.bytes);
			}
			skip = false;
		}
		// This runs on every path. It unblocks menus, hides the progress UI, marks the language
		// ready before the loca button refreshes, deactivates this button and saves properties.
		Data.blockMenuInput = false;
		textPanel.gameObject.SetActive(false);
		plane.SetActive(false);
		downloadActive = false;
		downloadProgress = 0;
		progressPanel.gameObject.SetActive(false);
		LocalizationManager.locaManager.SetLanguageReady(language);
		locaButton.SetCurrentLanguage();
		LocalizationManager.chosenNotReadyLanguage = false;
		gameObject.SetActive(false);
		Data.SaveGameProperties();
	}

	public virtual void OnApplicationQuit (
			) 
	{
		print("I QUIT!");
		activeDownload = null;
	}
}
