/*
 * Runs a confirmation dialog for saving to or deleting a save slot. Request stores the slot and
 * chooses which button to show. Save, Delete and Cancel act on that stored slot and close the
 * dialog. Request sets Data.blockMenuInput to true, and each of those three sets it back to false.
 */
using UnityEngine;

public class SaveRequest : MonoBehaviour {

	/// <summary>
	/// Set by Request and read by Save and Delete, so Request must be called first.
	/// </summary>
	public int m_slot;
	public GameObject plane;
	public GameObject saveButton;
	public GameObject deleteButton;
	public GameObject saveRequest;
	public GameObject cancelButton;
	public GameObject panelInventory;
	public GameObject panelInterface;
	public MainGameScript MGS;

	public virtual void  Start (){
		
	}

	public virtual void  Update (){
	}
	
	public virtual void  Request (int slot, int type){
		
		transform.gameObject.transform.localPosition = new Vector3(0,0,0); //für standalone, da position anders gesetzt wird
		
		Data.blockMenuInput=true;
		m_slot = slot;
		// The plane is switched on only for saving; the delete branch leaves it as it is, though
		// Delete and Cancel still switch it off.
		if(type==1) //Type 1=Save, else Delete
		{
			saveButton.SetActive(true);
			deleteButton.SetActive(false);
			plane.SetActive(true);
		}
		else
		{
			saveButton.SetActive(false);
			deleteButton.SetActive(true);
		}
	}
	
	public virtual void  Save (){
		Data.blockMenuInput=false;
		Data.SaveFromSlot(m_slot);	//Save hier
		plane.SetActive(false);		
		// wantsToMenu is set by the save-on-quit path: then the game goes to the main menu after
		// saving; otherwise player input is unblocked and play resumes.
		if(Data.wantsToMenu){
			((MenuLoadSavePanel)GameObject.Find("PanelInGameLoadSave").GetComponent(typeof(MenuLoadSavePanel))).Hide();
			Data.menu=true;
			MGS.GoToMainMenu();
		}
		else {
			((MenuLoadSavePanel)GameObject.Find("PanelInGameLoadSave").GetComponent(typeof(MenuLoadSavePanel))).Hide();
			MGS.BlockPlayerInput(false);
			Data.menu=false;
			MGS.playMode =true;
		}
		
		// The dialog is deactivated last, after the panel has been hidden.
		transform.gameObject.SetActive(false);
	}

	public virtual void  Delete (){
		Data.blockMenuInput=false;
		Data.DeleteFromSlot(m_slot);//Delete slot from Saves Data
		((MenuLoadSavePanel)transform.gameObject.transform.parent.gameObject.GetComponent(typeof(MenuLoadSavePanel))).ClearSlots();
		((MenuLoadSavePanel)transform.gameObject.transform.parent.gameObject.GetComponent(typeof(MenuLoadSavePanel))).GetSaveGames();
		
	
		// The GetComponent casts above require this object's parent to carry a MenuLoadSavePanel,
		// which rebuilds its slot list before the dialog closes.
		transform.gameObject.SetActive(false);
		plane.SetActive(false);
	}
	
	public virtual void  Cancel (){
		Data.blockMenuInput=false;
		transform.gameObject.SetActive(false);
		plane.SetActive(false);
	}
	
	public virtual void  Hide (){
		// Moves the dialog out of view but keeps it active, so Save can still run on it
		// afterwards; Request puts it back at local position zero.
		transform.gameObject.transform.position = new Vector3(10000,0,0);
	}
}
