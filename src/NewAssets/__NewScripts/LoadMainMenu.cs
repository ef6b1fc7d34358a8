/*
 * Sets up the main menu when its scene starts. It finds shared objects by name, loads game
 * properties and localisation, and shows one button per unlocked progress entry. It opens the
 * cinema panel if asked to, clears inventory and diary, restores the object table when coming back
 * from play, and puts MainGameScript into menu state.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LoadMainMenu : MonoBehaviour
{
	public GameObject[] ButtonsArray;
	public GameObject buttons;
	public GameObject backButton;
	public GameObject cinemaPanel;
	public GameObject cinemaButton;
	public GameObject videoSlot;
	public GameObject toolTipPanel;
	public MainGameScript MGS;
	public Loading loadingScript;
	public Inventory inventory;
	public MenuDiaryPanel diaryPanel;
	
	public virtual void Start()
	{
		( ( GUI_ScaleAndPosition_Advanced )cinemaButton.GetComponent( typeof( GUI_ScaleAndPosition_Advanced ) ) ).AdjustGUI( );
		cinemaButton.SetActive( false );
		MGS = ( ( MainGameScript )GameObject.Find( "Main" ).GetComponent( typeof( MainGameScript ) ) );
		toolTipPanel = GameObject.Find( "TooltipPanel" );
		loadingScript = ( ( Loading )GameObject.Find( "Loading" ).GetComponent( "Loading" ) );
		inventory = ( ( Inventory )GameObject.Find( "PanelInventory" ).GetComponent( typeof( Inventory ) ) );
		diaryPanel = ( ( MenuDiaryPanel )GameObject.Find( "PanelDiary" ).GetComponent( "MenuDiaryPanel" ) );
		Data.LoadGameProperties( true );
		Data.UpdateLocaData( );
		// Button i reads progress entry i + 1, so entry 0 is never checked. If
		// GameProgressArray[1] is true, button 0 and the cinema button both appear and
		// cinemaAvailable is set.
		for( int i = 0; i < ButtonsArray.Length; i++ )
		{
			if( Data.GameProgressArray[i + 1] )
			{
				ButtonsArray[i].SetActive( true );
				if( i == 0 )
				{
					cinemaButton.SetActive( true );
					Data.cinemaAvailable = true;
				}
			}
			else
			{
				ButtonsArray[i].SetActive( false );
			}
		}
		// Data.cinema is a one-shot request: it is cleared first, so the panel opens only on this
		// menu load.
		if( Data.cinema )
		{
			Data.cinema = false;
			( ( CinemaPanel )cinemaPanel.GetComponent( typeof( CinemaPanel ) ) ).Show( );
			buttons.SetActive( false );
			backButton.SetActive( true );
		}
		inventory.ClearInvReal( );
		diaryPanel.CleanDiary( );
		Data.activeSwitchButton = -1;
		// When returning from play, the live table Data.aObj is overwritten with the snapshot that
		// Loading.loadStart takes on the first menu load. The clean-up is then repeated against
		// the restored state.
		if( Data.wantsToMenu )
		{
			Data.wantsToMenu = false;
			Array.Copy( Data.aObjBackUp, Data.aObj, Data.aObjBackUp.Length );
			inventory.ClearInvReal( );
			diaryPanel.CleanDiary( );
			Data.activeSwitchButton = -1;
		}
		if( MGS.currentPlayerIndex != 0 )
		{
			MGS.currentPlayerIndex = 0;
		}
		if( MGS.interfacePanel.activeSelf )
		{
			MGS.InterfaceShow( false );
		}
		if( !Data.menu )
		{
			Data.menu = true;
		}
		if( !inventory.state )
		{
			inventory.state = true;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}

	public LoadMainMenu()
	{
	}
}
