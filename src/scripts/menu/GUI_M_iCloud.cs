/*
 * Menu button for copying save games to or from iCloud. OnMouseUp only blocks menu input and shows
 * a requester with a backing plane, or an error requester when the device has no network.
 * PerformUpload joins three save slots with "~" and sends them through Data.iCloudManager.
 * PerformDownload loads that text, rebuilds Data.aSaveGames, saves it and refreshes the menu's
 * slots. Both coroutines clear Data.blockMenuInput and hide the requester and plane once they
 * finish.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_M_iCloud : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	public MainGameScript MGS;

	public bool upload;

	public MenuLoadSavePanel menu;
	public GameObject requester;
	public GameObject plane;
	public GameObject errorRequester;

	public GUI_M_iCloud() {}

	public virtual void Start () {
		MGS = (GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript);
	}

	public virtual void Update ()
	{
	    if (Input.touchCount > 0) {
	        var touch = Input.touches[0];
	        if (over)
	            OnMouseOver();

	        if (touch.phase == TouchPhase.Began && gameObject.guiTexture.HitTest(touch.position)) {
	            over = true;
	            touchBeganHere = true;
	            OnMouseEnter();
	        }

	        if (over && touch.phase == TouchPhase.Ended) {
	            touchBeganHere = false;
	            over = false;
	            OnMouseUp();
	            OnMouseExit();
	        }

	        if (over) {
	            if (touch.phase == TouchPhase.Moved && !gameObject.guiTexture.HitTest(touch.position)) {
	                over = false;
	                touchBeganHere = false;
	                OnMouseExit();
	            }
	        }
	        else if (touch.phase == TouchPhase.Moved && gameObject.guiTexture.HitTest(touch.position)) {
	            over = true;
	            OnMouseOver();
	        }
	    }
	}

	public virtual void OnMouseOver () {
		over = true;
	}

	public virtual void OnMouseEnter () {}

	public virtual void OnMouseDown () {}

	public virtual void OnMouseExit () {
		over = false;
	}

	public virtual void OnMouseUp ()
	{
		if (!Data.blockMenuInput) {
		// With no network, the error requester is shown instead. Menu input stays blocked until
		// other code clears Data.blockMenuInput.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Data.blockMenuInput = true;
			errorRequester.SetActive(true);
			plane.SetActive(true);
		}
		else {
 			// Both branches do the same thing, so upload does not change what happens here.
 			if (upload) {
				Data.blockMenuInput = true;
				requester.SetActive(true);
				plane.SetActive(true);
				over = false;
				
			} else {
				Data.blockMenuInput = true;
				requester.SetActive(true);
				plane.SetActive(true);
				over = false;
			}
		}
		}
	}

	public virtual IEnumerator PerformUpload()
	{

		string buffer = string.Empty;
	    
	    // Always writes three fields and uses an empty field for a missing slot, so slot positions
	    // survive: slots "A", null, "C" build "A~~C~".
	    for (int i=0;i<3;i++) {
	    	if  (i < Data.aSaveGames.length && Data.aSaveGames[i] != null)
	    	buffer += Data.aSaveGames[i] + "~";
	    	else
	    	buffer += "~";
	    }
	    	
  		// Drops the trailing separator, giving "A~~C" from the example above.
  		if (buffer.Length>0) buffer = buffer.Substring(0, buffer.Length-1);

	   	// Waits for the iCloud save to finish before the UI is unblocked.
	   	yield return StartCoroutine( Data.iCloudManager.SaveToiCloud(buffer));

	    plane.SetActive(false);
	    Data.blockMenuInput = false;
	    requester.SetActive(false);
	}

	public virtual IEnumerator PerformDownload()
	{
		string buffer = string.Empty;
		

		yield return StartCoroutine( Data.iCloudManager.LoadFromiCloud());
		
		buffer = Data.iCloudManager.textLoaded;

		// An empty result leaves the current save games untouched and only logs a message.
		if (buffer != string.Empty) {
			Data.aSaveGames = new UnityScript.Lang.Array();
		
		    // "~"[0] is the separator character that PerformUpload writes.
		    string[] data = buffer.Split(new char[]{"~"[0]});
		    
		    // Reads three fields, so the text must split into at least three parts, or data[j]
		    // throws. Empty fields are skipped, so slots close up: "A~~C" gives the two entries
		    // "A" and "C".
		    for (int j=0;j<3;j++)
	    		if (data[j] != string.Empty) Data.aSaveGames.Push(data[j]);
	    		
		    // Clears the slot display, saves the new list through Data.Save, then reads the save
		    // games back into the menu.
		    menu.ClearSlots();
		    Data.Save();
		    menu.GetSaveGames();

		} else Debug.Log("Keine SaveGames vorhanden!");			

	    // Runs on both paths, so the menu unblocks even when nothing was downloaded.
	    Data.blockMenuInput = false;
	    requester.SetActive(false);	
	    plane.SetActive(false);	                   

	}

	public virtual void Main () {}
}
