/*
 * On mouse release it downloads url. On success it decodes the bytes as UTF-16 text and writes it
 * as fileName.txt into a Documents folder two levels above the data folder. If updateScreenplay is
 * set, it then asks the Loading object to reload the screenplay.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

[System.Serializable]
public class DownloadSP : MonoBehaviour
{
	public string url;
	public string germanTextURL;
	public string fileName;
	
	public WWW w;
	
	public bool updateScreenplay;
	
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){	
	}
	
	public virtual  IEnumerator  OnMouseUp (){
		w = new WWW(url);
        yield return w;
        if (w.error == null)
        	DownloadFile ();
	}
	
	public virtual  void  DownloadFile (){
		System.Text.UnicodeEncoding e = new System.Text.UnicodeEncoding ();
		string text = e.GetString (w.bytes);
		
		// Drop the last five characters of dataPath and then the last path segment, for example
		// /x/Game.app/Data becomes /x/Game.app and then /x.
		string directory = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
		directory = directory.Substring (0, directory.LastIndexOf ("/"));
		
		print (directory + "/Documents");
		
		if (!Directory.Exists (directory + "/Documents"))
			Directory.CreateDirectory (directory + "/Documents");
			
		File.WriteAllText (directory + "/Documents/" + fileName + ".txt", text);
		
		if (updateScreenplay)
			UpdateScreenplay ();
	}
	
	//Update screenplay with the current english screenplay txt in internal folder
	public virtual  void  UpdateScreenplay (){
		((Loading)GameObject.Find ("Loading").GetComponent (typeof(Loading))).UpdateScreenplay ();
	}
	
	public virtual  void  Main (){}
}
