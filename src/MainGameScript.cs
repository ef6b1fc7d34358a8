/*
 * Runs the per-frame input and presentation loop of a point-and-click scene, with object rules
 * read from the shared string table Data.aObj. Awake and Start scale the GUI to the screen, pick a
 * touch layout and reset the selection state. Then, while Data.sync is set and the game is not
 * paused, Update steps the autosave state, the timers, input polling, double-click timing and
 * scrolling. It then decides whether a click walks the player, starts an object action through the
 * interpreter, or starts or finishes an item combination. Objects hit by raycasts are identified
 * by parsing their GameObject name as a row index into Data.aObj. Selection fields such as
 * interactableObjIndex, saveTouchedObjIndex, the click flags and Data.curIndexOnMouse are written
 * by the check methods early in a frame, read later in the same frame, and partly reset at the end
 * of Update.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One controller per scene; Start stores it in Data.MGS, and other scripts reach it through that
/// static field, so Start must run before they use it.
/// </summary>
[System.Serializable]
public class MainGameScript : MonoBehaviour
{
    /// <summary>
    /// Handed to the iOS native settings in Start before the plugin is initialised.
    /// </summary>
    public string appID = "";
    /// <summary>
    /// Passed to the Android rating popup in RatingRequest.
    /// </summary>
    public string androidAppID = "";

    //Variable für den Schwellwert in der Maske
    public float whiteTreshhold;

    //Kameras für Szenen
    public Camera Cam3D;
    /// <summary>
    /// Replaced for every scene by GetSceneComponents, which also fixes its viewport rect.
    /// </summary>
    public Camera Cam2D;
    /// <summary>
    /// Falls back to Cam2D when the scene has no object named "Interface_Camera"; touch buttons for
    /// objects outside layer 15 are projected through it.
    /// </summary>
    public Camera InterfaceCam;

    /// <summary>
    /// Moved sideways by every scroll step, scaled by scrollScale and divided by the width of the
    /// scroll range.
    /// </summary>
    public GameObject scrollPanel;

    //Spielfigurenreihe 
    public string[] PlayableCharacters;
    //Positionen von Spielfiguren
    public Transform[] PlayerPositions;
    
    /// <summary>
    /// Reallocated in Start to one entry per PlayableCharacters element; holds the scene index each
    /// character was last in.
    /// </summary>
    public int[] PlayerScenes;
    /// <summary>
    /// Indexed like PlayableCharacters; the instantiated player object is renamed to the entry for
    /// currentPlayerIndex.
    /// </summary>
    public string[] PCNames;

    //Spielfigur
    public GameObject Player;

    //Spielfeld der Szene
    public GameObject WalkMeshPlane;

    //Animierter Mauszeiger
    public GameObject GuiCursor;
    /// <summary>
    /// Becomes GuiCursor in Start when TabletTouchControl is set; otherwise the mouse cursor below
    /// is used.
    /// </summary>
    public GameObject GuiCursorTouch;
    public GameObject GuiCursorMouse;


    /// <summary>
    /// Switched on by ShowInterface and off only by HideInterfaceFull, not by HideInterface.
    /// </summary>
    public GameObject interfaceSidePlanes;
    //Bewältigung der Ein- und Ausgabe
    
    //Buttons für Touchgeräte Ansicht:
    public GameObject LeftTouchClickButton;
    /// <summary>
    /// This pair serves the CenterSmallButtons layout and is placed by moving its transform; the
    /// "2" pair serves CenterSideButtons and the "3" pair serves OnTooltip, and both of those are
    /// shown and hidden with SetActive.
    /// </summary>
    public GameObject RightTouchClickButton;
    public GameObject LeftTouchClickButton2;
    public GameObject RightTouchClickButton2;
    public GameObject LeftTouchClickButton3;
    public GameObject RightTouchClickButton3;

    //Gui Info-Text bei cursorState == 7 etc.
    public GameObject tooltipText;
    //Tooltiphintergrund (Panel)
    public GameObject tooltipPanel;

    //Abstand des Tooltip über Inventar
    public float tooltipPositionY = 0.95f;
    
    /// <summary>
    /// While this panel is active, Pause, DePause and the space-key toggle do nothing.
    /// </summary>
    public GameObject autoSavePanel;
    /// <summary>
    /// Hidden by moving it to y = -1 in ResetPanelText rather than by deactivating it.
    /// </summary>
    public GameObject mainTextPanel;

    //Zusatztext zum Inhalt einer 3D-Befundung
    public GameObject mainText;

    //und Name des betreffenden Sprechers
    public GameObject nameText;
    /// <summary>
    /// Shown only by the two-argument SetPanelText and hidden again by ResetPanelText.
    /// </summary>
    public GameObject namePanel;

    //GUI schwarze Blende für Szenenübergänge
    public GameObject sceneFadePlane;

    #region External Properties

    //Gui Grundgerüst
    public GameObject interfacePanel;
    //Inventar
    public GameObject inventoryPanel;

    //Balken links und rechts des 3D-Bildes
    public GameObject leftBlackPlane;
    /// <summary>
    /// Overwritten per scene with the object named "PlaneRight".
    /// </summary>
    public GameObject rightBlackPlane;

    //Sichtbares Feedback einer Aktion am Touchbildschirm
    public GameObject touchFeedbackObject;

    #endregion

    #region XML Properties

    //True für reine Grafikadventures (keine 3D-Szenen, keine Bewegung eines 3D Charakters in den Szenen)
    public bool Full3D = false;

    //Soll die Tabletsteuerung aktiv sein?
    public bool TabletTouchControl = false;
    /// <summary>
    /// When set, checkForInventoryState only decides whether the pointer is in the inventory strip
    /// and never opens or closes it.
    /// </summary>
    public Boolean InvAlwaysVisible;
    /// <summary>
    /// Chooses between pop-up-on-hover (false) and opening by button (true) when the inventory is
    /// not always visible.
    /// </summary>
    public Boolean showInvButton;
    public bool TooltipOnTop;
    /// <summary>
    /// When set, hideTooltip leaves tooltipPanel active, so the top tooltip area stays on screen.
    /// </summary>
    public Boolean TooltipTopAlwaysVisible;
    /// <summary>
    /// Pixel heights measured from the bottom of the screen, compared with Input.mousePosition.y;
    /// InventoryPopUpHeight should lie below InventoryActionHeight so that the band between them
    /// keeps the current state.
    /// </summary>
    public int InventoryPopUpHeight;
    public int InventoryActionHeight;

    //Abstände der Touch-Buttons von ihrem Cursor (nicht verwechseln mit Hotspot!).
    //Werden aus Performanzgründen vorgehalten.
    public float touchButtonsHeightOffset = 0.05f;
    /// <summary>
    /// Viewport fractions; setTouchButtons also adds 0.05 to each to get the clearance used for its
    /// edge tests.
    /// </summary>
    public float touchButtonsSideOffset = 0.05f;

    #endregion
    
    //Objekte
    public bool inInventory; //Mauszeiger im Inventarsbereich
    /// <summary>
    /// Mirrors whether showInventory or hideInventory was called last.
    /// </summary>
    public bool invVisible;
    /// <summary>
    /// Hover and click handling in Update run only while this is true; text panels and videos clear
    /// it.
    /// </summary>
    public bool playMode;
    /// <summary>
    /// Set by BlockPlayerInput; while true, Update hides the cursor and space toggles pause.
    /// </summary>
    public bool blockInput;
    /// <summary>
    /// Row of the object whose touch buttons are pending, or -1 when nothing is selected.
    /// </summary>
    public int saveTouchedObjIndex;
    public GameObject saveTouchedObject;
    /// <summary>
    /// Filled by the raycasts in checkForInteractableObject and cleared at the end of every Update.
    /// </summary>
    public GameObject interactableObject;
    public int interactableObjIndex;
    /// <summary>
    /// Moved to Cam2D's position whenever a scene is set up.
    /// </summary>
    public GameObject blackCam;

    //Touchfeedback
    public int touchFeedbackState = 0;

    //Mouse
    private bool mouseDrag; //Linke Maustaste gedrückt
    /// <summary>
    /// Cleared at the start of every checkForMouseState and set again only on a release this frame.
    /// </summary>
    public bool click;
    public bool rightClick;
    /// <summary>
    /// True while touch buttons wait for the second tap; the next release is read as a button
    /// choice instead of a normal click.
    /// </summary>
    public bool getTouchClick;
    /// <summary>
    /// True between setTouchButtons and hideTouchButtons; while set, Update redraws the small
    /// buttons every frame.
    /// </summary>
    public bool touchButtonsSet = false;
    /// <summary>
    /// World-space centre of the touched object, or the pointer position in pixels for the side and
    /// tooltip layouts.
    /// </summary>
    public Vector3 touchCenter;
    public Vector3 touchOffset;
    public Vector3 touchScreenCoords;
    /// <summary>
    /// medY and difY pull button y positions toward the centre of touchCam's viewport rect; see
    /// setTouchButtons for the numbers.
    /// </summary>
    public float medY;
    public float difY;
    public Camera touchCam;
    /// <summary>
    /// pos0 is an off-screen parking spot; pos1 to pos8 form a ring of eight candidate spots around
    /// the touch point.
    /// </summary>
    public Vector2 pos0;
    public Vector2 pos1; 
    public Vector2 pos2;
    public Vector2 pos3;
    public Vector2 pos4;
    public Vector2 pos5;
    public Vector2 pos6;
    public Vector2 pos7;
    public Vector2 pos8;
    /// <summary>
    /// Offsets plus 0.05 margin, used to test whether the buttons would leave the screen or the
    /// safe frame.
    /// </summary>
    public float side=0.0f;
    public float height=0.0f;
    
    /// <summary>
    /// Only x is used: viewport x of the left and right edges of the 4:3 safe frame.
    /// </summary>
    public Vector3 blackLeft;
    public Vector3 blackRight;
    
    private Vector2 oldMousePosition;

    /// <summary>
    /// Shared by the raycast methods; setTouchButtons reads hit.point from the last raycast, so it
    /// must follow checkForInteractableObject in the same frame.
    /// </summary>
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Objects temporarily moved to layer 2 during Get2DObject, restored by ResetIgnored.
    /// </summary>
    private UnityScript.Lang.Array ignoredObjects;

    //MaskCheck
    private Texture2D textureMap;
    /// <summary>
    /// Scratch values written by GetMaskColor and read right after it in Get2DObject.
    /// </summary>
    private Vector2 pixelUV;
    private Color maskHitColor;
    private float maskHitAlpha;
    /// <summary>
    /// Loop guard for Get2DObject; ResetIgnored sets it back to false.
    /// </summary>
    private bool whileEND;

    /// <summary>
    /// Three-part tooltip background: left cap, stretched middle, right cap, laid out around the
    /// text width in showTooltip.
    /// </summary>
    public GameObject bgLeftGuiTex;
    public GameObject bgMiddleGuiTex;
    public GameObject bgRightGuiTex;

    /// <summary>
    /// Source of the cursor textures; cursors is indexed by the cursor state numbers set in
    /// setCursor.
    /// </summary>
    private TextureLibrary textureLibrary;

    private string INVObjMouseOver;
    /// <summary>
    /// Set by setNewGuiMouseOver, cleared by ResetGUIMouseOver.
    /// </summary>
    public bool GUIMouseOver;
    /// <summary>
    /// Set on a click that should act on the object under the pointer; read in the clickOnObject
    /// block of Update.
    /// </summary>
    public bool interact; //das Objekt unter der rechten Maus ist zu aktivieren
    /// <summary>
    /// Result of the last Data.GetObjKombi lookup, -1 when there is none.
    /// </summary>
    public int indexOfKombination;

    /// <summary>
    /// -1 means idle; positive values count down in Update, and crossing zero stops the video once
    /// and returns the timer to -1.
    /// </summary>
    public float movieTimer = -1;

    private AudioClip audioClip;
    public AudioSource audioSource;
    /// <summary>
    /// Target object of the last scene combination check.
    /// </summary>
    public int objtgtIndex = -1;
    
    public Rect rect;
    public float posTT;

    public Touch touch;
    /// <summary>
    /// True in every frame where at least one touch is present.
    /// </summary>
    public bool tabletTouched;
    /// <summary>
    /// Cleared on Android and iOS in Start; drawCursor parks the cursor off-screen while it is
    /// false.
    /// </summary>
    public bool cursorVisible;

    //Scroll-Eigenschaften
    public Int32 sceneIndex;
    /// <summary>
    /// Running horizontal scroll offset, kept within plus or minus sceneScreenWidth*10/4 by the
    /// scroll methods.
    /// </summary>
    public Int32 scrolledPixel;
    public Int32 sceneScreenWidth;
    /// <summary>
    /// Scroll limits; ScrollIfNessasary scrolls left only while scrolledPixel is below
    /// scrollWidthLeft, and right only while it is above scrollWidthRight.
    /// </summary>
    public Int32 scrollWidthLeft;
    public Int32 scrollWidthRight;
    public Boolean forceSeperateSides = false;
    public Boolean sceneIsScrollable;
    /// <summary>
    /// Viewport fraction at each screen edge; when the player enters it, the scene scrolls.
    /// </summary>
    public float scrollRegionWidth;
    /// <summary>
    /// Close-up scenes have no 3D camera or player: raycasts go to Cam2D only and actions run
    /// without walking.
    /// </summary>
    public Boolean sceneIsCloseUp;
    /// <summary>
    /// Copied from the scene's noInventar flag; ResetPanelText does not return to play mode while
    /// it is set.
    /// </summary>
    public Boolean sceneIsMenu;

    //Video
    public GameObject videoPauseMenu;
    /// <summary>
    /// Set by PauseVideo, cleared by PlayVideo and continueVideo.
    /// </summary>
    public bool videoIsPaused;

    //ColorMap
    public GameObject colorMap;
    public Color colorMapColor;
    public float colorMapFactor = 1;
    public Color colorMapColorFinal;

    //Dialogszene
    public bool inDialogState;
    /// <summary>
    /// Starts true and is cleared in Start; while true, a cancel click pauses the video and
    /// OnApplicationPause skips the autosave.
    /// </summary>
    public bool videoPlaying = true;

    /// <summary>
    /// Request to cancel a running combination; stored during inventory or dialog clicks and
    /// carried out in the next checkForMouseState.
    /// </summary>
    public bool toEndObjKombination;

    //Prefabs
    public Inventory inventory;
    /// <summary>
    /// Both looked up on the object "PanelInventory" in Start.
    /// </summary>
    public Interpreter interpreter;
    public GameObject dialogSystem;

    //Cursor
    public String TooltipGUI;
    /// <summary>
    /// TooltipGUI wins over TooltipScene; each holds either a number that indexes Data.aText or
    /// literal text, and showTooltip clears both after use, so they must be set again every frame.
    /// </summary>
    public String TooltipScene;
    public String TooltipIndexActive = String.Empty;
    /// <summary>
    /// Text shown last; it is reused when neither source is set this frame.
    /// </summary>
    public String TooltipActive = String.Empty;
    /// <summary>
    /// -1 means no state this frame; drawCursor prefers the GUI state over the scene state.
    /// </summary>
    public int cursorStateGUI;
    public int cursorStateScene;
    /// <summary>
    /// Set when an inventory click was handled, so the same release does not also cancel a video in
    /// Update.
    /// </summary>
    public bool GUIClicked;

    /// <summary>
    /// Fallback position used by SetPlayerPosition when the requested waypoint is missing.
    /// </summary>
    public GameObject defaultWayPoint;
    /// <summary>
    /// Counts down from doubleKlickPhase after a first click; a second click on the same object
    /// while it is positive counts as a double click, and -1 means no window is open.
    /// </summary>
    public float doubleKlickTimer;
    /// <summary>
    /// Toggles on each mouse click on an object whose column 0 is 4, so every second click does not
    /// restart the window.
    /// </summary>
    public bool firstClick;  
    public float doubleKlickPhase = 0.3f;
    
    public Int32 currentPlayerIndex;
    /// <summary>
    /// Set when a touch begins and cleared at the end of every Update, so it is true only in the
    /// frame the touch starts.
    /// </summary>
    public bool touchBegan;
    public bool touchMoved;

    //Doppelklick
    public Int32 touchBeganObject = -1;
    //Nicht-verwendete Element-Definitionen
    public double isNumberCheck;
    /// <summary>
    /// Set at the very end of Start.
    /// </summary>
    public Boolean ready;
    public object allowClick;

    public GameObject Diary;

    /// <summary>
    /// Set when a press starts on one of the visible side or tooltip buttons, so that sliding the
    /// finger does not dismiss them.
    /// </summary>
    public bool ignoreTouchMovement;

    /// <summary>
    /// Converts scroll pixels into scrollPanel movement; see Start for the value.
    /// </summary>
    public float scrollScale;

    /// <summary>
    /// Size of Data.GameProgressArray, allocated in Start.
    /// </summary>
    public int GameProgressArrayLength;

    /// <summary>
    /// The default is always replaced in Awake, and the value is copied into Data.touchLayout every
    /// frame.
    /// </summary>
    public TouchLayouts touchLayout = TouchLayouts.CenterSmallButtons;

    /// <summary>
    /// 1 counts autoSaveTimer down while saving, 2 resumes the interpreter on the next frame, 0 is
    /// idle.
    /// </summary>
    public int autoSaveState;
    public float autoSaveTimer = -1;

    /// <summary>
    /// Taken from the scene's SceneInfos in GetSceneComponents.
    /// </summary>
    public walkSoundTypes walkSoundType;
    public float walkSoundVolume;

    public bool paused;
    public GameObject pauseButton;
    public GameObject playButton;
    public AudioClip interactButtonClickSound;
    public AudioClip walkButtonClickSound;
    public AudioClip setButtonsSound;
    public AudioClip successKombiSound;
    public AudioClip failKombiSound;

    /// <summary>
    /// Walkmesh
    /// </summary>
    public Bounds walkPlaneBounds; //Rahmen für den Abgleich des Klicks
    /// <summary>
    /// Used for walking only when the scene supplies one; see newWalkMeshSolution.
    /// </summary>
    public WalkMeshScript walkMesh;
    public GameObject walkMeshCenter; //vom WalkMesh kommender NullPunkt des Dummyplanes
    public Boolean newWalkMeshSolution; //Toggle altes WalkMesh vs. neues
    /// <summary>
    /// Copied into walkMesh.stepLength when a scene is set up.
    /// </summary>
    public float walkMeshSteps = 5; //Schrittchen

    //Schatten
    public float shadowDistance;
    /// <summary>
    /// Quality shadow distance at start-up, restored for scenes whose SceneInfos give -1.
    /// </summary>
    public float defaultShadowDistance;

    /// <summary>
    /// Layers handed to the walk mesh; layer3DObjects limits the 3D object raycast.
    /// </summary>
    public LayerMask walkMeshLayer;
    public LayerMask layer3DObjects;

    /// <summary>
    /// Scales the GUI to the 768-pixel reference height and measures how much of the screen width a
    /// 4:3 frame fills. On 1024x768 that fraction is 768*1.3333/1024 = 1.0, which gives OnTooltip
    /// and Full4_3; on 1920x1080 it is 0.75, which gives CenterSideButtons, InterfaceOnSide and a
    /// touch feedback graphic of double size.
    /// </summary>
    public virtual void Awake()
    {
        // Taken before any scene changes QualitySettings, so GetSceneComponents can restore the
        // default.
        defaultShadowDistance = QualitySettings.shadowDistance;
        shadowDistance = defaultShadowDistance;

        autoSavePanel.SetActive(false);
        
     	// A 1536-pixel-high screen gives scaleFactor 2, which Start uses for the font and the
     	// small touch buttons.
     	Data.scaleFactor = Screen.height / 768f;
		Data.widthPercentUsedInSafeFrame = GUI_ScaleAndPositionMain.widthPercentUsedInSafeFrame = Screen.height*1.333333333f/Screen.width;
        
		// At 0.8 or more the 4:3 frame nearly fills the width, so the buttons sit on the tooltip
		// bar; narrower fractions leave side bars for the buttons.
		if (Data.widthPercentUsedInSafeFrame >= 0.8f)
		{
			touchLayout = TouchLayouts.OnTooltip;
			Data.usedAspectRatioMode = AspectRatioMode.Full4_3;
		}
		else
		{
			touchLayout = TouchLayouts.CenterSideButtons;
			Data.usedAspectRatioMode = AspectRatioMode.InterfaceOnSide;		
			// Doubles every inset value, x and y included, so the graphic grows around the same
			// anchor.
			touchFeedbackObject.guiTexture.pixelInset = new Rect(touchFeedbackObject.guiTexture.pixelInset.x*2, touchFeedbackObject.guiTexture.pixelInset.y*2, touchFeedbackObject.guiTexture.pixelInset.width*2, touchFeedbackObject.guiTexture.pixelInset.height*2);
		}
		
		((GUI_ScaleAndPosition_Advanced)(tooltipPanel.GetComponent(typeof(GUI_ScaleAndPosition_Advanced)))).safeFrameWidth = Data.widthPercentUsedInSafeFrame;
    }

    /// <summary>
    /// Registers the controller, detects the platform, allocates the progress and character arrays,
    /// finds the inventory and interpreter, scales the touch GUI and resets all selection state
    /// before setting ready. LoadCharacters must come after the arrays are sized, because it writes
    /// into them by index.
    /// </summary>
    public virtual void Start()
    {
        // Set first, so any component reached in the rest of Start can already read Data.MGS.
        Data.MGS = this;
        IOSNativeSettings.Instance.AppleId = appID;
        IOSNative.instance.Init();

        Data.touchLayout = touchLayout;
        
        // A screen within 10 pixels of 4:3 (for example 1024x768, difference 0) is treated as not
        // an iPhone; other ratios keep whatever Data.isIPhone already holds.
        if(Mathf.Abs(Screen.height*1.333333333f-Screen.width)<10f) Data.isIPhone = false;
        
        //Android und IPad verwenden die Tabletsteuerung
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On Android and iOS the touch controls are forced on whatever the inspector says, and
            // the cursor is hidden.
            TabletTouchControl = true;
            cursorVisible = false;
        }
        
        Data.GameProgressArray = new bool[GameProgressArrayLength];

        // The ratio of the 4:3 frame width to the screen width: 1080*4/3/1920 = 0.75 on a 16:9
        // screen, 1.0 on a 4:3 screen.
        scrollScale = (float) Screen.height*4/3/Screen.width;

        //Prefabs
        textureLibrary = (TextureLibrary)gameObject.GetComponent(typeof(TextureLibrary));
        // Both components must sit on one object named "PanelInventory"; if it is missing, the
        // Find call returns null and the GetComponent call throws.
        inventory = (Inventory)GameObject.Find("PanelInventory").GetComponent(typeof(Inventory));
        interpreter = (Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof (Interpreter));
		
		// Scales only the font size; e.g. 20 with scaleFactor 1.5 becomes 30.
		tooltipText.guiText.fontSize = (int)(tooltipText.guiText.fontSize*Data.scaleFactor);
		
		// Only the small centre pair is scaled here; the side and tooltip pairs are not touched.
		LeftTouchClickButton.guiTexture.pixelInset = new Rect((LeftTouchClickButton.guiTexture.pixelInset.x*Data.scaleFactor), (LeftTouchClickButton.guiTexture.pixelInset.y*Data.scaleFactor), (LeftTouchClickButton.guiTexture.pixelInset.width*Data.scaleFactor), (LeftTouchClickButton.guiTexture.pixelInset.height*Data.scaleFactor));
		RightTouchClickButton.guiTexture.pixelInset = new Rect((RightTouchClickButton.guiTexture.pixelInset.x*Data.scaleFactor), (RightTouchClickButton.guiTexture.pixelInset.y*Data.scaleFactor), (RightTouchClickButton.guiTexture.pixelInset.width*Data.scaleFactor), (RightTouchClickButton.guiTexture.pixelInset.height*Data.scaleFactor));
		
        // Placeholder entries pointing at this object's own transform; LoadCharacters replaces
        // them right after with fresh transforms.
        PlayerPositions = new Transform[PlayableCharacters.Length];
        PlayerScenes = new int[PlayableCharacters.Length];
		for (Int32 i = 0; i < PlayableCharacters.Length; i++)
        {
            PlayerPositions[i] = this.gameObject.transform;
            PlayerScenes[i] = 0;
        }

        // Resets every character to scene 0 at the origin until a save is loaded.
        LoadCharacters();

        if (TabletTouchControl)
        {
            GuiCursor = GuiCursorTouch;
        }
        else
        {
            GuiCursor = GuiCursorMouse;
        }
        // Both cursor objects start with the same texture; drawCursor swaps it each frame.
        GuiCursor.guiTexture.texture = textureLibrary.cursor;

        oldMousePosition = Input.mousePosition;
        blockInput = false;

        tooltipPanel.SetActive(true);
        // With the permanent inventory, it is opened once here; other modes open it from
        // checkForInventoryState.
        if (InvAlwaysVisible) showInventory();
        ((DialogSystem)dialogSystem.GetComponent(typeof (DialogSystem))).Hide();
        // Clears the selection and cursor state so that the first Update begins with no object and
        // no carried item.
        GuiCursor.SetActive(false);
        interactableObject = null;
        interactableObjIndex = -1;
        cursorStateGUI = -1;
        cursorStateScene = -1;
        GUIClicked = false;
        Data.curIndexOnMouse = -1;
        videoPlaying = false;
        Data.sync = true;
        // The interface stays hidden until ResetPanelText or another caller shows it.
        HideInterface();

		ready = true;
    }
    
    /// <summary>
    /// Freezes the game by setting Time.timeScale to 0, which stops every deltaTime-based countdown
    /// here, and tells the interpreter to pause; it does nothing while the autosave panel is up.
    /// </summary>
    public virtual void Pause()
    {
        if (!autoSavePanel.activeSelf)
        {
            pauseButton.SetActive(false);
            playButton.SetActive(true);
            paused = true;
            Time.timeScale = 0;
            interpreter.Pause(true);
        }
    }

    /// <summary>
    /// Reverses Pause under the same autosave-panel condition.
    /// </summary>
    public virtual void DePause()
    {
        if (!autoSavePanel.activeSelf)
        {
            pauseButton.SetActive(true);
            playButton.SetActive(false);
            paused = false;
            Time.timeScale = 1;
            interpreter.Pause(false);
        }
    }
    
    /// <summary>
    /// Frame driver. The space toggle and the copy of touchLayout run every frame; everything else
    /// runs only while Data.sync is set and the game is not paused. The selection reset at the end
    /// runs on every frame, so the selection is rebuilt from raycasts each time.
    /// </summary>
    public virtual void Update()
    {

        // Space toggles pause only while input is blocked (cutscenes), outside menus and when no
        // autosave panel is shown; the body repeats the logic of Pause and DePause.
        if (Input.GetKeyUp("space") && blockInput && !Data.menu && !autoSavePanel.activeSelf)
        {
			if (Time.timeScale != 0)
			{
				pauseButton.SetActive(false);
				playButton.SetActive(true);
				paused = true;
				Time.timeScale = 0;
				interpreter.Pause(true);
			}
			else
			{
				pauseButton.SetActive(true);
				playButton.SetActive(false);
				paused = false;
				Time.timeScale = 1;
				interpreter.Pause(false);
			}
        }
		
		// Copied every frame, so changing touchLayout at runtime takes effect on the next frame.
		Data.touchLayout = touchLayout;

        #region MainLoop

        //gesteuert durch Interpret
        if (Data.sync && !paused)
        {

            #region AutoSave
            // In state 1, each frame subtracts deltaTime and saves (except in the menu scene),
            // including the frame in which the timer drops below 0 and the state becomes 2. State
            // 2 resumes the interpreter one frame later and returns to idle.
            switch (autoSaveState)
            {
                case 2:
                    interpreter.AfterAutoSave();
                    autoSaveState = 0; //next
                    break;
                case 1:
                    
                    autoSaveTimer -= Time.deltaTime;
                    if (autoSaveTimer < 0) {autoSaveState = 2; }
                    if (Data.currentSceneIndex != Data.menuScene) Data.SaveAutoSave();
                    break;

            }
            #endregion

            #region Timer

            // Timers run only after a save was loaded with active timers; checkTimers clears the
            // flag when the list is empty.
            if (Data.timersActive) { checkTimers(); }

            #endregion

            #region Checks

            // A new press clears both flags, so handlers later in the frame can mark the press as
            // already used or as outside the safe frame.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Data.clickRecognized = false;
                Data.clickOutOfSafeFrame = false;
            }

            // The tooltip is cleared first each frame; showTooltip at the end shows it again only
            // if something set a tooltip source during this frame.
            hideTooltip();
            
            // While touch buttons wait for a choice, the inventory state is frozen so that the tap
            // on a button cannot open or close the inventory.
            if(!getTouchClick)checkForInventoryState();
            checkForMouseState();

            #endregion

            #region Update movieTimer

            // A timer of 0.016 with deltaTime 0.02 goes to -0.004, which is still above -1, so the
            // next frame resets it to -1 and stops the video once.
            if (movieTimer > 0)
                movieTimer -= Time.deltaTime;
            else if(movieTimer > -1)
            {
                movieTimer = -1;
                StopVideo();
            }

            #endregion

            #region Update doubleKlick && Touch Doppelklickverhalten

            // When the double-click window runs out without a second tap, touch mode opens the
            // action buttons for the saved object instead.
            if (doubleKlickTimer > 0)
            {
                doubleKlickTimer-=Time.deltaTime;
                
                if (doubleKlickTimer <= 0)
                {
                    doubleKlickTimer = -1;
                    if (TabletTouchControl)
                    {
                        setTouchButtons(saveTouchedObjIndex);
                        drawTouchFeedback();
                    }
                }
            }
            #endregion

            #region Update Szenen-Scroll

            // Runs before the click logic, so raycasts this frame already see the scrolled camera.
            ScrollIfNessasary();

            #endregion

            #region playMode

            if (playMode && !blockInput)
            {
                #region BasicVariables

                // Keeps the small buttons and the cursor attached to the touched object while the
                // camera scrolls.
                if (TabletTouchControl && touchButtonsSet)
                {
                    redrawTouchButtons();
                    drawCursor();
                }
                
                #endregion

                // Inventory and dialog clicks are handled elsewhere; here only scene hovering and
                // scene clicks are processed.
                if (!inInventory && !inDialogState)
                {
                    #region HoverEffect

                    // Hover is checked only when no interaction is pending and the cursor is
                    // visible, which in touch mode means a finger is down.
                    if (!interact && GuiCursor.activeSelf)
                    {
                        // Layer 10 is the layer searched by the 2D raycast; the 3D raycast ignores
                        // this argument.
                        if (checkForInteractableObject(10))
                        {
                            if (checkForTooltip(interactableObjIndex))
                            {
                                // Column 6 of the object's row becomes the scene tooltip source.
                                TooltipScene = Data.aObj[interactableObjIndex, 6];
                                // State 9 is resolved in setCursor from the object's look and use
                                // rules; state 10 is used while an item is carried and checks for
                                // a combination.
                                if (Data.curIndexOnMouse == -1)
                                    setCursor(9, false);
                                else
                                    setCursor(10, false);

                                // Touching down on an object whose column 10 is 1 starts a drag
                                // combination with it at once and queues its column-13 action.
                                if (touchBegan)
                                {
                                    if (Int32.Parse(Data.aObj[interactableObjIndex, 10]) == 1)
                                    {
                                        touchBeganObject = interactableObjIndex;
                                        interpreter.SetAction(interactableObjIndex, 13);
                                        startObjKombination();
                                    }
                                }

                            }
                        }
                        else { touchFeedbackState = 0; }
                    }

                    // While buttons are pending, the saved object's tooltip and the in-place touch
                    // feedback stay visible even if the finger is not over it.
                    if (getTouchClick)
                    {
                        TooltipScene = Data.aObj[saveTouchedObjIndex, 6];
                        touchFeedbackState = 4;
                        GuiCursor.SetActive(true);
                    }

                    #endregion

                    #region clickOn3DObjects

                    // Click handling: an empty click walks, a second click on the same object
                    // within the window runs its action, and a click on a new object opens
                    // buttons, starts a double-click window or acts at once. With an item carried,
                    // a click on an object combines and a click on nothing cancels.
                    if (click)
                    {
                        // The raycast runs again because hover detection may have been skipped
                        // this frame.
                        checkForInteractableObject(10);

                        if (Data.curIndexOnMouse == -1)
                        {
                            touchFeedbackState = 0;

                            //%%%Click%%%
                            //->WalkToMesh

                            if (interactableObjIndex == -1 && !rightClick)
                            {
                                // A left click on empty ground walks there unless the scene is a
                                // close-up, and drops any pending selection and double-click
                                // window.
                                GuiCursor.SetActive(false);
                                if (!sceneIsCloseUp) WalkOnMesh();
                                interact = false;
                                saveTouchedObjIndex = -1;
                                doubleKlickTimer = -1;
                            }
                            else if (
                              interactableObjIndex == saveTouchedObjIndex)
                            {

                                // Second click on the same object within the window, with a
                                // non-empty column 13 and input not blocked, counts as a double
                                // click.
                                if (doubleKlickTimer > 0 && interactableObjIndex != -1)
                                {
                                    //doubleKlick
                                    if (Data.aObj[interactableObjIndex, 13] != string.Empty && !blockInput)
                                    {
                                        // Unless column 10 is 3, queued orders are dropped and the
                                        // column-13 action runs at once, flagged to skip
                                        // animation; with 3 the normal walk-then-act path is used.
                                        if (Int32.Parse(Data.aObj[interactableObjIndex, 10]) != 3)
                                        {
                                            interpreter.doubleClickAnimationBlock = true;
                                            interpreter.ClearOrders();
                                            interpreter.SetAction(interactableObjIndex, 13);
                                            interpreter.PlaySound(walkButtonClickSound);
                                        }
                                        else
                                        {
                                            startPlayerAction();
                                        }
                                    }
                                    
                                    // The double click is used up, so a third click starts over.
                                    doubleKlickTimer = -1;
                                }

                                // A click on the already selected object also ends the pending
                                // touch-button state.
                                getTouchClick = false;
                                saveTouchedObjIndex = -1;
                                GuiCursor.SetActive(false);
                            }
                            else if (checkForTooltip(interactableObjIndex))
                            {//neues Objekt
                                // In touch mode a first tap on a new object remembers it and picks
                                // one of three reactions from column 0.
                                if (TabletTouchControl && !touchButtonsSet && playMode)
                                {
                                    saveTouchedObject = interactableObject;
                                    saveTouchedObjIndex = interactableObjIndex;
                                    GuiCursor.SetActive(true);

                                    //%%%Click%%% -> Touch-Buttons / DoubleklickAction
                                    if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 4)
                                    {
                                        // Column 0 equal to 4 opens a 0.3-second window; if no
                                        // second tap comes, the timer block in Update opens the
                                        // buttons.
                                        doubleKlickTimer = doubleKlickPhase;
                                        interpreter.PlaySound(walkButtonClickSound);
                                    }
                                    else if(Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 1 && !Data.clickRecognized)
                                    {
                                        //%%%ClickOn1-2%%%
                                        saveTouchedObject = null;
                                        // Column 0 equal to 1 acts at once without buttons, but
                                        // only if no other handler has already claimed this press.
                                        saveTouchedObjIndex = -1;
                                        GuiCursor.SetActive(false);
                                        interpreter.PlaySound(setButtonsSound);
                                        interpreter.SetAction(interactableObjIndex, 13);
                                    }
                                    else
                                    {
                                        //%%%ClickOn0%%%
                                        setTouchButtons(interactableObjIndex);
                                        // Any other column-0 value opens the buttons right away.
                                        drawTouchFeedback();
                                      
                                    }
                                }
                                else if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 4)
                                {
                                    // With the mouse, column 0 equal to 4 starts the window on the
                                    // first click; the next click only clears firstClick, so the
                                    // clickOnObject block below can run the double click.
                                    if (!firstClick)
                                    {
                                        doubleKlickTimer = doubleKlickPhase;
                                        firstClick = true;
                                    }
                                    else
                                    {
                                        firstClick = false;
                                    }
                                }
                            }
                        }
                        else if (interactableObjIndex != -1)
                            interact = true;
                        else
                            stopObjKombination();
                    }
                    
                    #endregion

                    #region clickOnObject

                    // Reached from the touch buttons, from mouse releases, or from a click while
                    // an item is carried.
                    if (interact)
                    {
                        if (interactableObjIndex != -1)
                        {
                            // Any pending touch selection is dropped, because the action is now
                            // decided.
                            saveTouchedObjIndex = -1;
                            if (Data.curIndexOnMouse == -1)
                            {
                                // A mouse double click inside the window runs the column-13 action
                                // directly, with the same column-10 rule as the click block above.
                                if (doubleKlickTimer > 0 && !firstClick)
                                {
                                        //doubleKlick
                                       
                                        if (Data.aObj[interactableObjIndex, 13] != string.Empty && !blockInput)
                                        {
                                            if (Int32.Parse(Data.aObj[interactableObjIndex, 10]) != 3)
                                            {
                                                interpreter.doubleClickAnimationBlock = true;
                                                interpreter.ClearOrders();
                                                interpreter.SetAction(interactableObjIndex, 13);
                                                interpreter.PlaySound(walkButtonClickSound);
                                            }
                                            else
                                            {                                            
                                                startPlayerAction();
                                            }
                                        }
                                }
                                else
                                {
                                    // A single click walks to the object and looks at or uses it,
                                    // depending on rightClick.
                                    startPlayerAction();
                                }

                            }
                            else
                            {
                                // A right click with a carried item cancels it; a left click tries
                                // to combine the item with the object.
                                if (rightClick)
                                {
                                    //rechtsClick im Inventar
                                    stopObjKombination();
                                }
                                else
                                {
                                    //Checks if Object is in Inventory
                                    checkAndRunKombination(interactableObjIndex);
                                }
                            }
                        }
                    }
                    #endregion

                }
                else
                {
                    #region InInventory&&inDialogState

                    // During inventory or dialog, a right click (or any tap) only records a cancel
                    // request, which checkForMouseState carries out next frame unless the click
                    // was outside the safe frame.
                    if (click)
                        if (rightClick || TabletTouchControl)toEndObjKombination = true;
                            
                    #endregion

                }
            }
            else if (!inDialogState)
            {
                #region !playMode&&!inDialogState

                // Leaving play mode removes any pending touch buttons.
                if (touchButtonsSet) hideTouchButtons();

                // Outside menus, or during cinema sequences in a menu, a click can skip the
                // current video or timed text.
                if (!Data.menu || Data.cinema)
                {
                    // State 8 is kept as is by setCursor and shown as a GUI cursor.
                    setCursor(8, true);

                    //Right Click on Mouse canceld Video
                    if (rightClick || (click && TabletTouchControl))
                    {
                        // An inventory click handled this frame does not also count as a skip.
                        if (!GUIClicked)
                        {
                            // The flags are consumed, so no later code in this frame reacts to the
                            // same click.
                            rightClick = false; 
                            click = false; 
                            if (videoPlaying)
                                PauseVideo();
                            else if (interpreter.timer2 > 0)
                            {
                                // Fires the interpreter's pending timer action at once instead of
                                // waiting for its countdown.
                                interpreter.timer2 = -1;
                                interpreter.TimerAction2();
                            }
                        }
                    }
                }

                #endregion
            }

            #endregion

            #region Ausgabe

            // Stored every frame, outside the blocked-input check.
            oldMousePosition = Input.mousePosition;

            // Cursor, tooltip and feedback are drawn only while input is open; in dialogs only the
            // tooltip is shown.
            if (!blockInput)
            {
                drawCursor();
                showTooltip();
                if (TabletTouchControl)
                {
                    drawTouchFeedback();
                }
                else
                {
                    GuiCursor.SetActive(true);
                }
            }
            else if (inDialogState) 
            {
                showTooltip();
            }
            else
            {
                // With input blocked the cursor is hidden, but drawTouchFeedback still runs so
                // that running feedback can finish or hide.
                GuiCursor.SetActive(false);
                drawTouchFeedback();
            }

            #endregion
        }
        #endregion

        #region ResetVars

        // Cleared on every frame, paused or not, so a later frame never acts on a stale hit.
        interactableObject = null;
        interactableObjIndex = -1;
        cursorStateGUI = -1;
        cursorStateScene = -1;
        GUIClicked = false;
        touchBegan = false;

        #endregion
    }

    #region Mouse- / TouchInput
	
	/// <summary>
	/// Uses pointer height in pixels from the bottom. Example with PopUpHeight 60 and ActionHeight
	/// 150 in pop-up mode: y = 40 opens the inventory, y = 200 closes it, and y = 100 keeps
	/// whatever state it had.
	/// </summary>
	public virtual void checkForInventoryState()
	{
		if (InvAlwaysVisible)
		{
			// With the permanent inventory, the strip below InventoryActionHeight counts as the
			// inventory, and nothing opens or closes.
			if (Input.mousePosition.y >= InventoryActionHeight)
				inInventory = false;
			else
				inInventory = true;
		}
		else
		{
			// Pop-up mode: show and hide themselves set inInventory and invVisible.
			if (!showInvButton)
			{
				if (Input.mousePosition.y < InventoryPopUpHeight)
					showInventory(); 
				else if (Input.mousePosition.y > InventoryActionHeight)
					hideInventory();
			}
			else
			{
				// Button mode: leaving the strip while carrying an item closes the inventory, so
				// the item can be dropped on the scene.
				if (Input.mousePosition.y > InventoryActionHeight)
				{
					inInventory = false;

					if (Data.curIndexOnMouse != -1)
					{
						hideInventory();
					}
				}
				else if (invVisible)
				{
					// Inside the strip the pointer counts as in the inventory only if it is open.
					inInventory = true;
				}
			}
		}
	}

    /// <summary>
    /// Turns raw mouse and touch events into the click, rightClick and interact flags for Update,
    /// and decides what a release means when touch buttons are pending. The flags are cleared
    /// first, so they are true only in the frame of the release.
    /// </summary>
    public virtual void checkForMouseState()
    {
        click = false;
        rightClick = false;
        interact = false;
		
		// Everything here is skipped while Data.clickRecognized is true; Update clears that flag
		// at the start of each new press.
		if (!Data.clickRecognized == true)
        {
            #region toEndObjKombination

            // Carries out a cancel request stored during inventory or dialog clicks, unless that
            // click was outside the safe frame.
            if (toEndObjKombination && !Data.clickOutOfSafeFrame)
            {
                stopObjKombination();
                toEndObjKombination = false;
            }

            #endregion

        	#region TouchControl

	        // Only the first touch is read; touchMoved is never cleared here.
	        if (Input.touchCount > 0)
	        {
	            touch = Input.touches[0];
	            tabletTouched = true;
	            if (touch.phase == TouchPhase.Began)
	                touchBegan = true;
	            if (touch.phase == TouchPhase.Moved)
	                touchMoved = true;
	            if (touch.phase == TouchPhase.Ended)
	                touchBegan = false;
	        }
	        else
	            tabletTouched = false;
	
			#endregion

	        //Maus Button gedrückt
	        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
	        {
	            // The cursor appears while a button is held and hides again on release.
	            GuiCursor.SetActive(true);

				// In the side and tooltip layouts, remembers whether the press began on an action
				// button, so the touch-move rule at the end of this method leaves the buttons
				// alone.
				if (Data.touchLayout == TouchLayouts.CenterSideButtons)
				{
					if      (RightTouchClickButton2.guiTexture.HitTest(Input.mousePosition)) ignoreTouchMovement = true;
					else if (LeftTouchClickButton2.guiTexture.HitTest(Input.mousePosition)) ignoreTouchMovement = true;
					else ignoreTouchMovement = false;
				}
				else if (Data.touchLayout == TouchLayouts.OnTooltip)
				{
					if      (RightTouchClickButton3.guiTexture.HitTest(Input.mousePosition)) ignoreTouchMovement = true;
					else if (LeftTouchClickButton3.guiTexture.HitTest(Input.mousePosition)) ignoreTouchMovement = true;
					else ignoreTouchMovement = false;
				}
	        }
	
	        //Maus Button losgelassen
	        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || (tabletTouched && touch.phase == TouchPhase.Ended))
	        {
	            // A release counts whether it comes from either mouse button or from a touch
	            // ending.
	            GuiCursor.SetActive(false);
	
	            //es sollen ButtonClicks von den Mouse-Clicks getrennt werden, darum das eine else auf touchButtonsSet
	            if (getTouchClick)
	            {
					// With buttons pending, the release chooses between them.
					getTouchClick = false;

					#region getTouchClick

					// For each layout the pattern is the same: the right button means look
					// (interact plus rightClick), the left button means use (interact), and
					// anywhere else is a plain click with no object, which Update treats as a
					// walk. The buttons are hidden in all three cases.
					if (Data.touchLayout == TouchLayouts.CenterSmallButtons)
					{
						if (RightTouchClickButton.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true; 
							rightClick = true; 
							interactableObject = saveTouchedObject; 
							interactableObjIndex = saveTouchedObjIndex;
						}
						else if (LeftTouchClickButton.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true;
							interactableObject = saveTouchedObject;
							interactableObjIndex = saveTouchedObjIndex;
						}
						else
						{
							interactableObject = null;
							interactableObjIndex = -1;
							click = true;
						}
						hideTouchButtons();
					}
					else if (Data.touchLayout == TouchLayouts.CenterSideButtons)
					{
						if (RightTouchClickButton2.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true; 
							rightClick = true; 
							interactableObject = saveTouchedObject; 
							interactableObjIndex = saveTouchedObjIndex;
						}
						else if (LeftTouchClickButton2.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true;
							interactableObject = saveTouchedObject;
							interactableObjIndex = saveTouchedObjIndex;
						}
						else
						{
							interactableObject = null;
							interactableObjIndex = -1;
							click = true;
						}
						hideTouchButtons();
					}
					else if (Data.touchLayout == TouchLayouts.OnTooltip)
					{
						if (RightTouchClickButton3.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true; 
							rightClick = true; 
							interactableObject = saveTouchedObject; 
							interactableObjIndex = saveTouchedObjIndex;
						}
						else if (LeftTouchClickButton3.guiTexture.HitTest(Input.mousePosition))
						{
							interpreter.PlaySound(interactButtonClickSound);
							interact = true;
							interactableObject = saveTouchedObject;
							interactableObjIndex = saveTouchedObjIndex;
						}
						else
						{
							interactableObject = null;
							interactableObjIndex = -1;
							click = true;
						}
						hideTouchButtons();
					}	

					#endregion

	            }
				else if (TabletTouchControl && !Data.clickOutOfSafeFrame)
				{
                    // In touch mode a release only sets click; Update then raycasts and decides
                    // between walk, selection and double tap.
                    click = true;
				}
				else if(!Data.clickOutOfSafeFrame)
				{
					#region outSafeFrame
					// With the mouse, a release inside the safe frame both clicks and interacts,
					// so one click walks to an object and acts on it.
					click = true; 
					interact = true;
					#endregion
				}

	            // Set after the branches above, so it also overrides a touch-button choice on a
	            // right-button release.
	            if (Input.GetMouseButtonUp(1))
	            {
	                rightClick = true;
	            }
	        }

			#region Kriterium für das Löschen der Touch-Buttons

			// Dragging while buttons are pending cancels them, unless the drag started on one of
			// them.
			if (tabletTouched && touch.phase == TouchPhase.Moved && getTouchClick)
			{
				if(!ignoreTouchMovement)
				{
					getTouchClick = false;
					hideTouchButtons();
					saveTouchedObjIndex = -1;
				}	
			}

			#endregion
		}
    }

    /// <summary>
    /// Called when a drag starts; begins carrying the hovered object unless an item is already
    /// carried or input is blocked, and ends any pending touch-button wait.
    /// </summary>
    public virtual void StartMouseDrag()
    {

        if (Data.curIndexOnMouse == -1 && !blockInput)
            startObjKombination();

		getTouchClick = false;
    }

    #endregion

    #region StartPlay

    /// <summary>
    /// Called by Interpreter
    /// </summary>

    public virtual void SetPanelText(String para)
    {
        // Moves the text panel into view but leaves the text unchanged; only play mode is switched
        // off.
        mainTextPanel.transform.position = new Vector3(0, 0, 3);
        mainText.transform.position = new Vector3(0.5f, 0.065f, 3.1f);
        playMode = false;
    }

    public virtual void SetPanelText(String para, String name)
    {
        // Positions the text panel in viewport units, with mainText slightly in front of the
        // panel.
        mainTextPanel.transform.position = new Vector3(0, 0, 3);
        mainText.transform.position = new Vector3(0.5f, 0.065f, 3.1f);
		
		// With subtitles off the panel still appears, but the line stays empty and only the
		// speaker name is shown.
		if (Data.subtitles)
        	mainText.guiText.text = para;
		else
        	mainText.guiText.text = String.Empty;
		
        nameText.SetActive(true);
        nameText.guiText.text = name;
        namePanel.SetActive(true);
        playMode = false;
    }

    /// <summary>
    /// Closes a spoken line: the player gets control back (except in menu scenes), the speaker's
    /// end animation plays, the voice and the interpreter timer stop, the panels move out of view
    /// and the interface is shown.
    /// </summary>
    public virtual void ResetPanelText()
    {
        ActivateTimeout();
        
        // Menu scenes stay out of play mode after text.
        if (!sceneIsMenu) 
        {
        	print("PlayMode ist true");
            playMode = true;
        }
        if (interpreter.speakingCharacter != null) 
        {
            // Cross-fades over 0.1 seconds to the speaker's end animation, then forgets the
            // speaker, so this runs once per line.
            interpreter.speakingCharacter.gameObject.animation.CrossFade(((SetCharacterAnimations)interpreter.speakingCharacter.GetComponent(typeof(SetCharacterAnimations))).speakEndAnimation, 0.1f);
            interpreter.speakingCharacter = null;
        }
        interpreter.aSource.Stop();
        interpreter.timer2 = -1;
        // Both objects drop to y = -1, below the visible viewport range of 0 to 1.
        mainTextPanel.transform.position = new Vector3(mainTextPanel.transform.position.x, -1, mainTextPanel.transform.position.z);
        mainText.transform.position = new Vector3(mainText.transform.position.x, -1, mainText.transform.position.z);
        nameText.guiText.text = string.Empty;
        nameText.SetActive(false);
        namePanel.SetActive(false);

        // Clears the selection, so the click that ended the text does not act on an object.
        interactableObjIndex = -1;
        saveTouchedObjIndex = -1;

        ShowInterface();
    }

    public virtual void DescriptionEnd()
    {
		print("MGS");
		
		// Sets the interpreter flag before the reset that follows, so the interpreter can
		// continue.
		Data.interpreterWork = true;

		print("DescriptionEnd = true");
		
        ResetPanelText();

    }


    /// <summary>
    /// Reading time at 0.05 seconds per character: 40 characters give 2 seconds and an empty string
    /// gives 0; null would throw.
    /// </summary>
    public virtual float TextTime(String para)
    {
        float vor = 0.05f;

        return para.Length*vor;
    }
	
	public virtual void SetLoupe()
	{
		// Shows the loupes through the 3D camera; with the pop-up inventory, the inventory is
		// closed as well.
		inventory.ShowLoupes(Cam3D);
		if(!InvAlwaysVisible)
			hideInventory();
	}
	
	public virtual void HideLoupes()
	{
		inventory.HideLoupes();
	}
	
    //KOMBINATIONEN

    public virtual void checkAndRunKombination(int ObjToGoToIndex)
    {
        //Checke ob das Objekt in der Szene mit Inventar-Obj kombiniert werden kann.
		
        objtgtIndex = ObjToGoToIndex;
        // Looks up the scene combination of the carried item with the target object; -1 means none
        // exists, and checkForKombination then checks the combination row itself.
        indexOfKombination = Data.GetObjKombi(ObjToGoToIndex, Data.curIndexOnMouse, ObjTypes.SceneKombination);
        if (indexOfKombination != -1 && checkForKombination(indexOfKombination, ObjToGoToIndex))
        {
            interpreter.PlaySound(successKombiSound);
			// In close-ups the combination action runs at once with no walking.
			if (sceneIsCloseUp) 
			{
                interpreter.SetAction(indexOfKombination, 13);
            }
			else
			{
                //Setze Kombi-Action
				GameObject waypoint = GameObject.Find("l"+Data.aObj[ObjToGoToIndex, 5]);
				// Stored before any walking starts, so the player's action component can run the
				// combination on arrival.
				Data.actionSave = indexOfKombination;
				
				// Without an "l" waypoint (named from column 5) the object itself is the look
				// target.
				if (waypoint == null) waypoint = interactableObject;
            
				// Target waypoint named "p" plus column 4 of the target's row.
				GameObject Zielwaypoint = GameObject.Find("p"+Data.aObj[ObjToGoToIndex, 4]);

				// Walks only if the target waypoint exists and column 9 of the current hovered row
				// is neither 2 nor 3; otherwise the combination runs in place.
				if (Zielwaypoint != null && Int32.Parse(Data.aObj[interactableObjIndex, 9]) != 3 && Int32.Parse(Data.aObj[interactableObjIndex, 9]) != 2)
				{
					// Column 0 equal to 4 walks without the action animation.
					if (Int32.Parse(Data.aObj[ObjToGoToIndex, 0]) == 4) ((NinaAction)Player.GetComponent(typeof(NinaAction))).ActionObjWithoutAni(Zielwaypoint, waypoint);
					else  ((NinaAction)Player.GetComponent(typeof(NinaAction))).ActionObj(Zielwaypoint, waypoint, ObjToGoToIndex);
				}
				else
				{
					interpreter.SetAction(indexOfKombination, 13);
				}
				Data.actionSave = indexOfKombination;
				touchFeedbackState = 0;
			}
		}
        else if (ObjToGoToIndex == Data.curIndexOnMouse && TabletTouchControl && Int32.Parse(Data.aObj[ObjToGoToIndex, 0]) != 3)
        {
        	// In touch mode, tapping the carried item onto itself turns into a normal selection
        	// with action buttons, unless column 0 is 3.
        	interactableObjIndex = ObjToGoToIndex;
        	
			saveTouchedObject = interactableObject;
			saveTouchedObjIndex = interactableObjIndex;
			GuiCursor.SetActive(true);
			
            setTouchButtons(ObjToGoToIndex);
        }
		
		// Runs on every path, so the carried item is dropped after each attempt, successful or
		// not.
		stopObjKombination();
    }

    public virtual void checkAndRunKombination(int index, bool inv)
    {//Inventory
        // Same lookup as above, but for inventory combinations; there is no walking, only the
        // player's current action is cancelled.
        indexOfKombination = Data.GetObjKombi(index, Data.curIndexOnMouse, ObjTypes.InvKombination);
        if (indexOfKombination != -1)
        {

            if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
            interpreter.PlaySound(successKombiSound);
            interpreter.SetAction(indexOfKombination, 13);
        }
        
        // The carried item is released whether or not a combination exists.
        stopObjKombination();
    }

    //Action-Button Overlays

    public virtual void startInvTouchAction(int index)
    {
        // Inventory taps are ignored while scene buttons are pending.
        if (touchButtonsSet) return;

        interactableObjIndex = index;
        if (Data.curIndexOnMouse != -1)
        {
            // With an item carried, the tap is a combination attempt with this inventory item.
            checkAndRunKombination(index, true);
        }
        else
        {
            // With nothing carried, items whose column 0 is not 1 are looked at (action 11); those
            // with column 0 equal to 1 run action 13.
            if (
                Int32.Parse(Data.aObj[interactableObjIndex, 0]) != 1)
            {
                if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
                interpreter.SetAction(interactableObjIndex, 11);
            }
            else
            {
				if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
				interpreter.SetAction(interactableObjIndex, 13);
            }
        }
    }


    //Dialogszene

    public virtual void startDlgTouchAction(int index)
    {
        // Dialog choices run action 13 of the given row directly.
        interpreter.SetAction(index, 13);
    }

    #endregion

    #region InventoryAction

    /// <summary>
    /// Marks the click as a right click before forwarding; rightClick stays true until the next
    /// checkForMouseState clears it.
    /// </summary>
    public virtual void startInvMouseAction(int index, Boolean right)
    {
        rightClick = true;
        startInvMouseAction(index);
    }

    public virtual void startInvMouseAction(int index)
    {
        // Stored even when input is blocked, so later code in the same frame can still see the
        // index.
        interactableObjIndex = index;
        if (!blockInput)
        {
            if (Data.curIndexOnMouse == -1)
            {//start cross OnMouse3
                // Columns 0 of 6 or 7 trigger action 13 regardless of the mouse button.
                if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 6 || Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 7)
                {
                    if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
                    interpreter.SetAction(interactableObjIndex, 13);
                }
                else if (rightClick)
                {
                    // Marks the click as handled by the GUI, so Update's video-skip branch ignores
                    // it this frame.
                    GUIClicked = true;
                    if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
                    interpreter.SetAction(interactableObjIndex, 11);
                }
                else if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 1)
                {
                    if (Player) ((NinaAction)(Player.GetComponent(typeof(NinaAction)))).CancelAction();
                    interpreter.SetAction(interactableObjIndex, 13);
                }
                else
                { //start kombination
                    // A left click on an ordinary item picks it up for a combination.
                    startObjKombination();
                }
            }
            else
            { //Checks if Object is in Inventory
                // With an item already carried, a click on another item tries an inventory
                // combination.
                checkAndRunKombination(index, true);
            }
        }
    }

    /// <summary>
    /// Puts the hovered object on the mouse. If the inventory lists it for combinations with the
    /// player, the player's collider is enabled so the player can be the target. Uses
    /// interactableObjIndex, so it must be set first.
    /// </summary>
    public virtual void startObjKombination()
    {
        if (inventory.isInKombiWithPlayerList(interactableObjIndex))
        {
            if (!sceneIsCloseUp) Player.collider.enabled = true;
        }
        Data.curIndexOnMouse = interactableObjIndex;
        Data.curIconOnMouse = interactableObjIndex;
    }

    /// <summary>
    /// Drops the carried item, disables the player's collider again outside close-ups and clears
    /// any touch feedback.
    /// </summary>
    public virtual void stopObjKombination()
    {
        if (!sceneIsCloseUp && Player != null) Player.collider.enabled = false;
        Data.curIconOnMouse = -1;
        Data.curIndexOnMouse = -1;
        touchFeedbackState = 0;
    }
    #endregion

    #region SceneClickGUIAction

   
    /// <summary>
    /// Hover handler for inventory and GUI items: sets the GUI tooltip from column 6 and a GUI
    /// cursor, 11 with empty hands and 10 while carrying.
    /// </summary>
    public virtual void setNewGuiMouseOver( int index)
    {
        GUIMouseOver = true;
        TooltipGUI = Data.aObj[index, 6];
        interactableObjIndex = index;

		if (Data.curIndexOnMouse == -1)
        {
            setCursor(11, true);
        }
        else
        {
            setCursor(10, true);
        }
    }

    #endregion

    #region SceneClick3D
    
    /// <summary>
    /// Clears the selection and all tooltip sources when the pointer leaves a GUI item.
    /// </summary>
    public virtual void ResetGUIMouseOver()
    {
        interactableObjIndex = -1;
        saveTouchedObjIndex = -1;
        
        TooltipGUI = string.Empty;
        TooltipScene = string.Empty;
        TooltipActive = string.Empty;
        GUIMouseOver = false;
    }

    /// <summary>
    /// Decides what a single click on interactableObjIndex does. Close-ups run look or use actions
    /// in place. Otherwise a right click looks (walking to the "p" waypoint when allowed), a
    /// column-10 object starts a combination, and a left click on a usable object runs it, either
    /// directly or after walking.
    /// </summary>
    public virtual void startPlayerAction()
    {    	
        // Same priority in close-ups, without waypoints: look, then drag combination, then use.
        if (sceneIsCloseUp)
        {
            //watchClicked

            if (rightClick && checkForLookAt(interactableObjIndex)) interpreter.SetAction(interactableObjIndex, 11);
            //ClickOnSceneComb
            else if (checkForOnMouseCombination(interactableObjIndex))
            {
                interpreter.SetAction(interactableObjIndex, 13);
                startObjKombination();
            }
            //ObjAction
            else if (!rightClick && checkForInteraction(interactableObjIndex)) interpreter.SetAction(interactableObjIndex, 13);

            // Close-up handling ends here, so none of the waypoint code below runs.
            return;
        }

        //watchClick
        if (rightClick && checkForLookAt(interactableObjIndex))
        {
            // With Data.camMove equal to 2, scene walking is skipped and the look action runs on
            // the spot.
            if (Data.camMove == 2)
            {//Szenenklicks werden ignoriert
                interpreter.SetAction(interactableObjIndex, 11);
                return;
            }

            // Remembered before walking, so the player's action component can run the look on
            // arrival.
            Data.actionSave = interactableObjIndex;
            GameObject waypoint = GameObject.Find("l"+Data.aObj[interactableObjIndex, 5]);
            GameObject Zielwaypoint = GameObject.Find("p"+Data.aObj[interactableObjIndex, 4]);

            // Column 9 other than 0 or 3, plus an existing "p" waypoint, walks there first;
            // otherwise the player only turns toward the target.
            if (waypoint == null)
            {
                if (Zielwaypoint != null && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 3 && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 0)
                    ((NinaAction)Player.GetComponent(typeof (NinaAction))).LookObj(Zielwaypoint, interactableObject);
                else            ((NinaAction)Player.GetComponent(typeof(NinaAction))).LookTurn(interactableObject);
            }
            else
            {
                if (Zielwaypoint != null && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 3 && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 0)
                    ((NinaAction)Player.GetComponent(typeof (NinaAction))).LookObj(Zielwaypoint, waypoint);
                else
                ((NinaAction)Player.GetComponent(typeof(NinaAction))).LookTurn(waypoint);
            }
        }
        //ClickOnSceneComb
        else if (checkForOnMouseCombination(interactableObjIndex))
        {
            interpreter.SetAction(interactableObjIndex, 13);
            startObjKombination();
        }
            //ObjAction
        else if (!rightClick && checkForInteraction(interactableObjIndex))
        {
           
            // Column 0 equal to 1 acts in place without walking, provided input is open.
            if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 1)
            {
                if (!blockInput)
                {
                    interpreter.SetAction(interactableObjIndex, 13);
                }
            }
            else 
            {
                // With Data.camMove equal to 2, walking is skipped here as well.
                if (Data.camMove == 2)
                {
                    //Szenenklicks werden ignoriert
                    interpreter.SetAction(interactableObjIndex, 13);
                    return;
                }

                //Gehen und Aktion ausführen
                GameObject waypoint = GameObject.Find("l" + Data.aObj[interactableObjIndex, 5]);
                // Set before and after choosing the walk, so both paths leave it pointing at this
                // object.
                Data.actionSave = interactableObjIndex;
                GameObject Zielwaypoint = GameObject.Find("p"+Data.aObj[interactableObjIndex, 4]);
                
                
                // With no "l" waypoint, the object itself is the target for facing and acting.
                if (waypoint == null)
                {
                    waypoint = interactableObject;
                    // Column 9 of 2 or 3, or no "p" waypoint, makes the player act without
                    // walking; otherwise column 0 equal to 4 walks without the action animation.
                    if (Zielwaypoint != null && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 3 && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 2)
					{
						if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 4)
							((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObjWithoutAni(Zielwaypoint, waypoint);
						else
							((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObj(Zielwaypoint, waypoint, interactableObjIndex);
					}
                    else
                        ((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObjWithoutWalk(waypoint);

                }
                else
                {
                    if (Zielwaypoint != null && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 3 && Int32.Parse(Data.aObj[interactableObjIndex, 9])!= 2)
						if (Int32.Parse(Data.aObj[interactableObjIndex, 0]) == 4)
							((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObjWithoutAni(Zielwaypoint, waypoint);
						else
							((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObj(Zielwaypoint, waypoint, interactableObjIndex);
                    else
                        ((NinaAction)Player.GetComponent(typeof (NinaAction))).ActionObjWithoutWalk(waypoint);
                }
                Data.actionSave = interactableObjIndex;
            }
        }
    }

    #endregion

    #region Inventory
    //Inventory

    public virtual void showInventory()
    {
        // Both flags go true, so the pointer counts as inside the inventory at once.
        inInventory = true;
        invVisible = true;
        inventory.showInventory();
    }

    public virtual void hideInventory()
    {
        // Both flags are cleared together with the panel.
        inInventory = false;
        invVisible = false;
        inventory.hideInventory();
    }

    #endregion

    #region Mouse
   
    /// <summary>
    /// Opens the two action buttons for saveTouchedObject. In the small layout they float around
    /// the touch point and avoid the screen and safe-frame edges. In the side and tooltip layouts,
    /// fixed buttons are switched on only for actions the object allows. saveTouchedObject and
    /// saveTouchedObjIndex must be set first.
    /// </summary>
    public virtual void setTouchButtons(int index)
    {
    	print("SetTouchButtons");
        interpreter.PlaySound(setButtonsSound);
        
		// The small layout works in world space and projects the touched point each frame.
		if (Data.touchLayout == TouchLayouts.CenterSmallButtons)
		{
			// Objects on layer 15 are projected through Cam3D; everything else ends up using
			// InterfaceCam.
			if (saveTouchedObject.layer == 15) touchCam = Cam3D;
			else
			{
				touchCam = Cam2D;
				touchCam = InterfaceCam;
			}

			touchButtonsSet = true;
			getTouchClick = true;

			// A child named "Helper" overrides the renderer's centre as the anchor.
			touchCenter = saveTouchedObject.renderer.bounds.center;

			if (saveTouchedObject.transform.Find("Helper"))
				touchCenter = saveTouchedObject.transform.Find("Helper").renderer.bounds.center;
			
			// The offset from the anchor to the last raycast hit is kept, so redrawTouchButtons
			// can follow the object and stay at the tapped spot.
			touchOffset = new Vector3(hit.point.x - touchCenter.x, hit.point.y - touchCenter.y, hit.point.z - touchCenter.z);
			
			// For a camera rect with y 0.125 and height 0.8333, medY = 0.625 and difY is about
			// 0.167; a button at y 0.9 is then pulled to 0.9 + (0.625 - 0.9) * 0.167, about 0.854.
			medY = 0.5f + touchCam.rect.y;
			difY = 1 - touchCam.rect.height;

			touchScreenCoords = touchCam.WorldToViewportPoint(new Vector3(touchCenter.x + touchOffset.x, touchCenter.y + touchOffset.y, touchOffset.z));

			// With both offsets at 0.05, side and height are 0.1.
			side = touchButtonsSideOffset + 0.05f;
			height = touchButtonsHeightOffset + 0.05f;
			
			// With 75 percent of the width used, the safe frame spans x 0.125 to 0.875.
			blackLeft = new Vector3((1-Data.widthPercentUsedInSafeFrame)/2, 0, 0);
			blackRight = new Vector3(1 - ((1-Data.widthPercentUsedInSafeFrame)/2), 0, 0);
			
			// An anchor outside the screen or the safe frame gets no buttons at all.
			if(touchCam.WorldToViewportPoint(touchCenter).x < 0 
			|| touchCam.WorldToViewportPoint(touchCenter).x > 1 
			|| touchCam.WorldToViewportPoint(touchCenter).x < blackLeft.x
			|| touchCam.WorldToViewportPoint(touchCenter).x > blackRight.x)
			{
				MonoBehaviour.print("Out of bounds");
				hideTouchButtons();
			}
			
			else
			{
				
				// Buttons sent here are far off-screen and cannot be hit.
				pos0 = new Vector2 (-200, -200);
				
				// With the touch at (0.5, 0.5) and both offsets 0.05, pos1 is (0.55, 0.55)
				// up-right, pos8 (0.45, 0.55) up-left, pos4 and pos5 the same spots below, and
				// pos2, pos3, pos6 and pos7 the spots to the right and left.
				pos1 = new Vector2 (touchScreenCoords.x + touchButtonsSideOffset, 	touchScreenCoords.y + touchButtonsHeightOffset);
				pos2 = new Vector2 (touchScreenCoords.x + touchButtonsHeightOffset, touchScreenCoords.y + touchButtonsSideOffset);
				pos3 = new Vector2 (touchScreenCoords.x + touchButtonsHeightOffset, touchScreenCoords.y - touchButtonsSideOffset);
				pos4 = new Vector2 (touchScreenCoords.x + touchButtonsSideOffset,   touchScreenCoords.y - touchButtonsHeightOffset);
				pos5 = new Vector2 (touchScreenCoords.x - touchButtonsSideOffset,   touchScreenCoords.y - touchButtonsHeightOffset);
				pos6 = new Vector2 (touchScreenCoords.x - touchButtonsHeightOffset, touchScreenCoords.y - touchButtonsSideOffset);
				pos7 = new Vector2 (touchScreenCoords.x - touchButtonsHeightOffset, touchScreenCoords.y + touchButtonsSideOffset);
				pos8 = new Vector2 (touchScreenCoords.x - touchButtonsSideOffset,   touchScreenCoords.y + touchButtonsHeightOffset);
			
				//Button-Position normal
				LeftTouchClickButton.transform.position = pos8;
				// Default placement: use button up-left, look button up-right.
				RightTouchClickButton.transform.position = pos1;
				
				// With tooltipPositionY 0.95 and height 0.1, a touch above y 0.84 moves both
				// buttons below the touch point so they do not cover the tooltip.
				if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
				{
					//Button-Oben-Position
					LeftTouchClickButton.transform.position = pos5;
					RightTouchClickButton.transform.position = pos4;
				}
				// Near the left edge both buttons move to the right side; later checks override
				// earlier ones, so the right-edge test wins if both apply.
				if(touchScreenCoords.x - side < 0 || touchScreenCoords.x - side - 0.05f < blackLeft.x)
				{
					//LinksBoden
					LeftTouchClickButton.transform.position = pos2;
					RightTouchClickButton.transform.position = pos3;
					if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
					{//LinksOben
						LeftTouchClickButton.transform.position = pos4;
						RightTouchClickButton.transform.position = pos3;
					}
					// A touch near the bottom puts the buttons on the upper right.
					if(touchScreenCoords.y - height < 0)
					{//LinksMittig
						LeftTouchClickButton.transform.position = pos1;
						RightTouchClickButton.transform.position = pos2;
					}
				}
				
				//LinkAus
				
				if(touchScreenCoords.x + side > 1 || touchScreenCoords.x + side + 0.05f > blackRight.x)
				{
					//RechtsBoden
					LeftTouchClickButton.transform.position = pos7;
					RightTouchClickButton.transform.position = pos6;
					if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
					{//RechtsOben
						LeftTouchClickButton.transform.position = pos6;
						RightTouchClickButton.transform.position = pos5;
					}
					if(touchScreenCoords.y - height < 0)
					{//Rechts
						LeftTouchClickButton.transform.position = pos7;
						RightTouchClickButton.transform.position = pos8;
					}
				}
				
				// Without a look text in column 11, or if look is not allowed, the look button is
				// parked off-screen.
				if (Data.aObj[saveTouchedObjIndex, 11] == string.Empty || !checkForLookAt(saveTouchedObjIndex))
					RightTouchClickButton.transform.position = pos0;
	
				//1Ummer1
				if (Data.aObj[saveTouchedObjIndex, 13] == string.Empty || !checkForInteraction(saveTouchedObjIndex) || Int32.Parse(Data.aObj[saveTouchedObjIndex, 10])== 1)
					LeftTouchClickButton.transform.position = pos0;
			
				// Applies the camera-rect correction from medY and difY to both buttons, parked
				// ones included.
				LeftTouchClickButton.transform.position = new Vector3(LeftTouchClickButton.transform.position.x, LeftTouchClickButton.transform.position.y + (medY - LeftTouchClickButton.transform.position.y)*difY, LeftTouchClickButton.transform.position.z);
				RightTouchClickButton.transform.position = new Vector3(RightTouchClickButton.transform.position.x, RightTouchClickButton.transform.position.y + (medY - RightTouchClickButton.transform.position.y)*difY, RightTouchClickButton.transform.position.z);
			}
		}
		else
		{
			// For the side and tooltip layouts the buttons have fixed places; only their
			// visibility is set.
			if (saveTouchedObject.layer == 15) touchCam = Cam3D;
			else
			{
				touchCam = Cam2D;
				touchCam = InterfaceCam;
			}

			touchButtonsSet = true;
			getTouchClick = true;
			
			// In these layouts the centre is the pointer position in pixels, not a world point.
			touchCenter = Input.mousePosition;
			if (Data.touchLayout == TouchLayouts.CenterSideButtons)
			{
				print("Now");
				if (Data.aObj[saveTouchedObjIndex, 11] == string.Empty || !checkForLookAt(saveTouchedObjIndex))
				{
					// Each button's feedback component, if present, is re-initialised before the
					// button is shown or hidden.
					if(RightTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)RightTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))).Init();
					RightTouchClickButton2.SetActive(false);
				}
				else
				{
					if(RightTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)RightTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))).Init();
					RightTouchClickButton2.SetActive(true);
				}
				
				// The use button appears only with a non-empty column 13, an allowed interaction
				// and column 10 not equal to 1.
				if (Data.aObj[saveTouchedObjIndex, 13] == string.Empty || !checkForInteraction(saveTouchedObjIndex) || Int32.Parse(Data.aObj[saveTouchedObjIndex, 10]) == 1)
				{
					if(LeftTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)LeftTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))).Init();
					LeftTouchClickButton2.SetActive(false);
					
				}
				else
				{
					if(LeftTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)LeftTouchClickButton2.GetComponent(typeof(GUI_Button_Feedback))).Init();
					LeftTouchClickButton2.SetActive(true);
				}
			}
			else if (Data.touchLayout == TouchLayouts.OnTooltip)
			{
				if (Data.aObj[saveTouchedObjIndex, 11] == string.Empty || !checkForLookAt(saveTouchedObjIndex))
				{
					if(RightTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)RightTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))).Init();
					RightTouchClickButton3.SetActive(false);
				}
				else
				{
					if(RightTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)RightTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))).Init();
					RightTouchClickButton3.SetActive(true);
				}
				
				if (Data.aObj[saveTouchedObjIndex, 13] == string.Empty || !checkForInteraction(saveTouchedObjIndex) || Int32.Parse(Data.aObj[saveTouchedObjIndex, 10]) == 1)
				{
					if(LeftTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)LeftTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))).Init();
					LeftTouchClickButton3.SetActive(false);
					
				}
				else
				{
					if(LeftTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))) ((GUI_Button_Feedback)LeftTouchClickButton3.GetComponent(typeof(GUI_Button_Feedback))).Init();
					LeftTouchClickButton3.SetActive(true);
				}
			}
		}
        
        // The feedback graphic is placed at the tap, converted from pixels to viewport units.
        touchFeedbackObject.transform.position = new Vector3(Input.mousePosition.x/Screen.width, Input.mousePosition.y/Screen.height, touchFeedbackObject.transform.position.z);
        
        // State 4 keeps the feedback animation playing in place until the buttons close.
        touchFeedbackState = 4; // TouchFeedbackState als UnderCursor
    }
    
    /// <summary>
    /// Called every frame while buttons are set. It recomputes the small-layout placement from the
    /// object's current position plus the offset stored by setTouchButtons, so the buttons follow
    /// scrolling. It reuses medY and difY from setTouchButtons or drawCursor and does nothing for
    /// the other layouts.
    /// </summary>
    public virtual void redrawTouchButtons()
    {
		if (Data.touchLayout == TouchLayouts.CenterSmallButtons)
		{
			if (saveTouchedObject.layer == 15) touchCam = Cam3D;
			else
			{
				touchCam = Cam2D;
				touchCam = InterfaceCam;
			}
			
			touchCenter = saveTouchedObject.renderer.bounds.center;
			
			if (saveTouchedObject.transform.Find("Helper"))
				touchCenter = saveTouchedObject.transform.Find("Helper").renderer.bounds.center;
			
			touchScreenCoords = touchCam.WorldToViewportPoint(new Vector3(touchCenter.x + touchOffset.x, touchCenter.y + touchOffset.y, touchOffset.z));

			side = touchButtonsSideOffset + 0.05f;
			height = touchButtonsHeightOffset + 0.05f;
			
			blackLeft = new Vector3((1-Data.widthPercentUsedInSafeFrame)/2, 0, 0);
			blackRight = new Vector3(1 - ((1-Data.widthPercentUsedInSafeFrame)/2), 0, 0);
			
			if(touchCam.WorldToViewportPoint(touchCenter).x < 0 
			|| touchCam.WorldToViewportPoint(touchCenter).x > 1 
			|| touchCam.WorldToViewportPoint(touchCenter).x < blackLeft.x
			|| touchCam.WorldToViewportPoint(touchCenter).x > blackRight.x)
			{
				// If scrolling carries the object out of view, the buttons close and the selection
				// is cleared.
				hideTouchButtons();
			}
			
			else
			{
				
				pos0 = new Vector2 (-200, -200);
				
				pos1 = new Vector2 (touchScreenCoords.x + touchButtonsSideOffset, 	touchScreenCoords.y + touchButtonsHeightOffset);
				pos2 = new Vector2 (touchScreenCoords.x + touchButtonsHeightOffset, touchScreenCoords.y + touchButtonsSideOffset);
				pos3 = new Vector2 (touchScreenCoords.x + touchButtonsHeightOffset, touchScreenCoords.y - touchButtonsSideOffset);
				pos4 = new Vector2 (touchScreenCoords.x + touchButtonsSideOffset,   touchScreenCoords.y - touchButtonsHeightOffset);
				pos5 = new Vector2 (touchScreenCoords.x - touchButtonsSideOffset,   touchScreenCoords.y - touchButtonsHeightOffset);
				pos6 = new Vector2 (touchScreenCoords.x - touchButtonsHeightOffset, touchScreenCoords.y - touchButtonsSideOffset);
				pos7 = new Vector2 (touchScreenCoords.x - touchButtonsHeightOffset, touchScreenCoords.y + touchButtonsSideOffset);
				pos8 = new Vector2 (touchScreenCoords.x - touchButtonsSideOffset,   touchScreenCoords.y + touchButtonsHeightOffset);
			
				//Button-Position normal
				LeftTouchClickButton.transform.position = pos8;
				RightTouchClickButton.transform.position = pos1;
			
				if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
				{
					//Button-Oben-Position
					LeftTouchClickButton.transform.position = pos5;
					RightTouchClickButton.transform.position = pos4;
				}
				if(touchScreenCoords.x - side < 0 || touchScreenCoords.x - side - 0.05f < blackLeft.x)
				{
					//LinksBoden
					LeftTouchClickButton.transform.position = pos2;
					RightTouchClickButton.transform.position = pos3;
					if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
					{//LinksOben
						LeftTouchClickButton.transform.position = pos4;
						RightTouchClickButton.transform.position = pos3;
					}
					if(touchScreenCoords.y - height < 0)
					{//LinksMittig
						LeftTouchClickButton.transform.position = pos1;
						RightTouchClickButton.transform.position = pos2;
					}
				}
				
				//LinkAus
				
				if(touchScreenCoords.x + side > 1 || touchScreenCoords.x + side + 0.05f > blackRight.x)
				{
					//RechtsBoden
					LeftTouchClickButton.transform.position = pos7;
					RightTouchClickButton.transform.position = pos6;
					if(touchScreenCoords.y + height > tooltipPositionY-0.01f)
					{//RechtsOben
						LeftTouchClickButton.transform.position = pos6;
						RightTouchClickButton.transform.position = pos5;
					}
					if(touchScreenCoords.y - height < 0)
					{//Rechts
						LeftTouchClickButton.transform.position = pos7;
						RightTouchClickButton.transform.position = pos8;
					}
				}
				
				if (Data.aObj[saveTouchedObjIndex, 11] == string.Empty || !checkForLookAt(saveTouchedObjIndex))
					RightTouchClickButton.transform.position = pos0;
	
				//1Ummer1
				if (Data.aObj[saveTouchedObjIndex, 13] == string.Empty || !checkForInteraction(saveTouchedObjIndex) || Int32.Parse(Data.aObj[saveTouchedObjIndex, 10])==1)
					LeftTouchClickButton.transform.position = pos0;
			
				LeftTouchClickButton.transform.position = new Vector3(LeftTouchClickButton.transform.position.x, LeftTouchClickButton.transform.position.y + (medY - LeftTouchClickButton.transform.position.y)*difY, LeftTouchClickButton.transform.position.z);
				RightTouchClickButton.transform.position = new Vector3(RightTouchClickButton.transform.position.x, RightTouchClickButton.transform.position.y + (medY - RightTouchClickButton.transform.position.y)*difY, RightTouchClickButton.transform.position.z);
			}
		}
    }
    
    /// <summary>
    /// Closes every button set: the small pair drops to y = -10000 and the other pairs are
    /// deactivated. It also clears the pending selection, the waiting flag and the touch feedback.
    /// </summary>
    public virtual void hideTouchButtons()
    {
        
        RightTouchClickButton.transform.position = new Vector3(RightTouchClickButton.transform.position.x, -10000, RightTouchClickButton.transform.position.z);
        LeftTouchClickButton.transform.position = new Vector3(LeftTouchClickButton.transform.position.x, -10000, LeftTouchClickButton.transform.position.z);
        
        RightTouchClickButton2.SetActive(false);
        LeftTouchClickButton2.SetActive(false);
        
        RightTouchClickButton3.SetActive(false);
        LeftTouchClickButton3.SetActive(false);
				
        touchButtonsSet = false;
        saveTouchedObject = null;
        getTouchClick = false;
        saveTouchedObjIndex = -1;
        touchFeedbackState = 0;
    }

	#endregion

    #region Klick

    /// <summary>
    /// Finds the object under the pointer. Outside close-ups it first casts up to 5000 units
    /// through Cam3D against layer3DObjects and accepts only a hit on layer 15. If that fails it
    /// searches the 2D layer given by the argument. On success interactableObject and
    /// interactableObjIndex are set; on failure they keep their earlier values.
    /// </summary>
    public virtual bool checkForInteractableObject(int layer)
    {
        Boolean capture = false;
        
        if (!sceneIsCloseUp)
        {
            ray = Cam3D.ScreenPointToRay(Input.mousePosition);
            if
            (
                     (Physics.Raycast(ray, out hit, 5000, layer3DObjects) && hit.collider.gameObject.layer == 15)  
              )
            {
                    interactableObject = hit.collider.gameObject;
                    // The object's name must be a row number of Data.aObj; any other name makes
                    // Int32.Parse throw.
                    interactableObjIndex = Int32.Parse(hit.collider.gameObject.name);
                    capture = true;
            }
        }
        if (!capture)
        {
            ray = Cam2D.ScreenPointToRay(Input.mousePosition);
            capture = Get2DObject(ray, layer);
        }
                
        
        return capture;
    }

    /// <summary>
    /// Peels the 2D layer hit by hit along the ray field. Each hit object moves to layer 2 (Unity's
    /// Ignore Raycast) so the next cast passes through it. An object counts once its texture pixel
    /// is opaque, or, for objects tagged MASK, once it is bright enough. All moved objects are
    /// restored before returning.
    /// </summary>
    public virtual Boolean Get2DObject(Ray myRay, int layer)
    {
        // A fresh list for each call; ResetIgnored below then only clears the loop flag.
        ignoredObjects = new UnityScript.Lang.Array();
        ResetIgnored(layer);

        while (!whileEND)
        {
            
            // The cast ignores layer masks; a first hit on any other layer ends the search as a
            // miss.
            if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.layer == layer)
            {
                hit.collider.gameObject.layer = 2;
                ignoredObjects.Add(hit.collider.gameObject);


                // A hit whose name is not a number fails loudly, naming the object, instead of
                // returning a wrong index.
                if (!double.TryParse(hit.collider.gameObject.name, out isNumberCheck)) { throw new System.Exception("Object " + hit.collider.gameObject.name + "hat keine Repräsentation im Spielscript: Name falsch? Layer falsch?"); }

                // Objects with column 8 equal to 3 stay on the ignored layer, and the loop casts
                // again behind them.
                if (Int32.Parse(Data.aObj[Int32.Parse(hit.collider.gameObject.name), 8])== 3) {
                    continue;
                } // Bei 3 wird das Objekt direkt als "nicht im Raycast erkannt" behandelt.

                // Reads the texture pixel at the hit, so transparent parts of an object's image do
                // not count.
                GetMaskColor();
                //hit und kein Masken-Objekt
                if (hit.collider.gameObject.tag != "MASK" && maskHitAlpha > 0)
                {
                    // A normal object counts as hit on any pixel with alpha above 0; transparent
                    // pixels fall through to the next object.
                    whileEND = true;
                    ResetIgnored(layer);
                    interactableObject = hit.collider.gameObject;
                    interactableObjIndex = Int32.Parse(hit.collider.gameObject.name);

                    return true;
                }
                // With whiteTreshhold 0.9, a mask pixel of (0.95, 0.95, 0.95) selects the object,
                // while (0.95, 0.5, 0.95) lets the ray continue behind it.
                if (hit.collider.gameObject.tag == "MASK")
                {
                    if (maskHitColor.r > whiteTreshhold && maskHitColor.g > whiteTreshhold && maskHitColor.b > whiteTreshhold)
                    {
                        whileEND = true;
                        ResetIgnored(layer);
                        interactableObject = hit.collider.gameObject;
                        interactableObjIndex = Int32.Parse(hit.collider.gameObject.name);

                        return true;
                    }
                }
            }
            else
            {
                // A miss, or a hit on another layer, restores all peeled objects and reports
                // nothing found.
                ResetIgnored(layer);
                whileEND = true;
                return false;
            }
        }

        // Reached only if the loop exits without returning.
        throw new Exception("Fehler in 2D-Raycasting!");
    }

    /// <summary>
    /// Moves every peeled object back to the searched layer and re-arms the loop flag; objects
    /// peeled in an earlier call are restored only if the same list is passed again.
    /// </summary>
    public virtual void ResetIgnored(int layer)
    {
        whileEND = false;
        for (int i = 0; i < ignoredObjects.length; i++)
            (ignoredObjects[i] as GameObject).gameObject.layer = layer;
    }
    
    /// <summary>
    /// Scales the hit's UV by the texture size and rounds up: u 0.5 on a 256-wide texture gives
    /// pixel 128, and 0.501 gives 129. The hit renderer's main texture must be a Texture2D.
    /// </summary>
    public virtual void GetMaskColor()
    {
        textureMap = (hit.transform.renderer.material.mainTexture as Texture2D);
        pixelUV = hit.textureCoord;
        pixelUV.x *= textureMap.width;
        pixelUV.y *= textureMap.height;
        
        maskHitColor = textureMap.GetPixel(Mathf.CeilToInt(pixelUV.x), Mathf.CeilToInt(pixelUV.y));
        maskHitAlpha = textureMap.GetPixel(Mathf.CeilToInt(pixelUV.x), Mathf.CeilToInt(pixelUV.y)).a;
    }

    #endregion

    #region TooltipCursor

    /// <summary>
    /// Zeigt den Befundungstext über dem Mauszeiger
    /// </summary>
    public virtual void showTooltip()
    {
        // Chooses the text source, GUI first, then scene, then the text shown last, and lays out
        // the tooltip background. With TooltipOnTop set, the text goes to the top centre;
        // otherwise the tooltip follows the pointer and is clamped to the screen.
        if(TooltipGUI != String.Empty)
        {
            if (TooltipIndexActive != String.Empty || TooltipIndexActive != TooltipGUI)
            {
                TooltipIndexActive = TooltipGUI;
                Int32 textNr;
                // A numeric source is a key into Data.aText: "42" shows Data.aText[42], while
                // "Door" is shown as it stands.
                if (int.TryParse(TooltipGUI, out textNr))
                {
                 	tooltipText.guiText.text = TooltipActive = Data.aText[textNr];   
                }
                else
                {
                    tooltipText.guiText.text = TooltipActive = TooltipGUI;
                }
            }
        }
        else if(TooltipScene != String.Empty)
        {
            if (TooltipIndexActive != String.Empty || TooltipIndexActive != TooltipScene)
            {
                TooltipIndexActive = TooltipScene;
                Int32 textNr;
                if (int.TryParse(TooltipScene, out textNr))
				{
                	tooltipText.guiText.text = TooltipActive = Data.aText[textNr];             
				}
                else
				{
                    tooltipText.guiText.text = TooltipActive = TooltipScene;
				}
            }
        }
		else
		{
			// With no source this frame, the last text is written again; hideTooltip has already
			// emptied it at the start of the frame.
			tooltipText.guiText.text = TooltipActive;
		}

        if (TooltipOnTop)
        {
            // Top placement uses viewport (0.5, 1), the top centre.
            tooltipText.transform.position = new Vector3(0.5f, 1, tooltipText.transform.position.z);
            if (TooltipTopAlwaysVisible) tooltipPanel.SetActive(true);
        }
        else
        {
	        // The pointer position in viewport units, used when no edge clamping is needed.
	        Vector3 curMouse = Vector3.zero;
	        curMouse.x = Input.mousePosition.x / Screen.width;
	        curMouse.y = Input.mousePosition.y / Screen.height;
	
	        rect = tooltipText.guiText.GetScreenRect();
	
	        // The middle piece is stretched to the text width and centred; the caps then attach to
	        // its left and right ends.
	        Rect middleInset = bgMiddleGuiTex.guiTexture.pixelInset;
	        middleInset.width = rect.width;
	        middleInset.x = -rect.width/2;
	        middleInset.y = -rect.height; // - könnte Offset sein
	        bgMiddleGuiTex.guiTexture.pixelInset = middleInset;
	
	        Rect leftInset = bgLeftGuiTex.guiTexture.pixelInset;
	        leftInset.x = -bgMiddleGuiTex.guiTexture.pixelInset.width/2 - leftInset.width;
	        leftInset.y = -rect.height;
	        bgLeftGuiTex.guiTexture.pixelInset = leftInset;
	
	        Rect rightInset = bgRightGuiTex.guiTexture.pixelInset;
	        rightInset.x = bgMiddleGuiTex.guiTexture.pixelInset.width/2;
	        rightInset.y = -rect.height;
	        bgRightGuiTex.guiTexture.pixelInset = rightInset;
	
	        middleInset = bgMiddleGuiTex.guiTexture.pixelInset;
	        middleInset.width = rect.width;
	        bgMiddleGuiTex.guiTexture.pixelInset = middleInset;
	
	        // If the tooltip would cross the left edge it is pinned; with a 200-pixel text and
	        // 20-pixel caps, the half-width plus cap is 120 pixels, so on a 1000-pixel screen the
	        // centre goes to x 0.12.
	        if (Input.mousePosition.x - (rect.width/2 + bgLeftGuiTex.guiTexture.pixelInset.width) < 0)
	        {
	            //links liegt über
	            posTT = (rect.width/2 + bgLeftGuiTex.guiTexture.pixelInset.width)/ Screen.width;
							
	            tooltipText.transform.position = new Vector3(posTT, tooltipText.transform.position.y, tooltipText.transform.position.z);
	            bgMiddleGuiTex.transform.position = new Vector3(posTT, bgMiddleGuiTex.transform.position.y, bgMiddleGuiTex.transform.position.z);
	            bgLeftGuiTex.transform.position = new Vector3(posTT, bgLeftGuiTex.transform.position.y, bgLeftGuiTex.transform.position.z);
	            bgRightGuiTex.transform.position = new Vector3(posTT, bgRightGuiTex.transform.position.y, bgRightGuiTex.transform.position.z);
	
	        }
	        else if (Input.mousePosition.x + (rect.width/2 + bgLeftGuiTex.guiTexture.pixelInset.width) > Screen.width)
	        {
	            //rechts liegt über
	            posTT = (Screen.width - (rect.width/2 + bgLeftGuiTex.guiTexture.pixelInset.width))/Screen.width;
				
	            tooltipText.transform.position = new Vector3(posTT, tooltipText.transform.position.y, tooltipText.transform.position.z);
	            bgMiddleGuiTex.transform.position = new Vector3(posTT, bgMiddleGuiTex.transform.position.y, bgMiddleGuiTex.transform.position.z);
	            bgLeftGuiTex.transform.position = new Vector3(posTT, bgLeftGuiTex.transform.position.y, bgLeftGuiTex.transform.position.z);
	            bgRightGuiTex.transform.position = new Vector3(posTT, bgRightGuiTex.transform.position.y, bgRightGuiTex.transform.position.z);
	        }
	        else
	        {
	            tooltipText.transform.position = new Vector3(curMouse.x, tooltipText.transform.position.y, tooltipText.transform.position.z);
	            bgMiddleGuiTex.transform.position = new Vector3(curMouse.x, bgMiddleGuiTex.transform.position.y, bgMiddleGuiTex.transform.position.z);
	            bgLeftGuiTex.transform.position = new Vector3(curMouse.x, bgLeftGuiTex.transform.position.y, bgLeftGuiTex.transform.position.z);
	            bgRightGuiTex.transform.position = new Vector3(curMouse.x, bgRightGuiTex.transform.position.y, bgRightGuiTex.transform.position.z);
	        }
	
	        // Near the top edge the tooltip is pinned half a cap height below the top instead of
	        // following the pointer.
	        if (Input.mousePosition.y + (bgLeftGuiTex.guiTexture.pixelInset.height + bgLeftGuiTex.guiTexture.pixelInset.height/2) >= Screen.height)
	        {
	            //oben liegt über
	            posTT = (Screen.height - bgLeftGuiTex.guiTexture.pixelInset.height/2)/Screen.height;
				
				tooltipText.transform.position = new Vector3(tooltipText.transform.position.x, posTT, tooltipText.transform.position.z);
	            bgMiddleGuiTex.transform.position = new Vector3(bgMiddleGuiTex.transform.position.x, posTT, bgMiddleGuiTex.transform.position.z);
	            bgLeftGuiTex.transform.position = new Vector3(bgLeftGuiTex.transform.position.x, posTT, bgLeftGuiTex.transform.position.z);
	            bgRightGuiTex.transform.position = new Vector3(bgRightGuiTex.transform.position.x, posTT, bgRightGuiTex.transform.position.z);
	        }
	        else
	        {
	            tooltipText.transform.position = new Vector3(tooltipText.transform.position.x, curMouse.y, tooltipText.transform.position.z);
	            bgMiddleGuiTex.transform.position = new Vector3(bgMiddleGuiTex.transform.position.x, curMouse.y, bgMiddleGuiTex.transform.position.z);
	            bgLeftGuiTex.transform.position = new Vector3(bgLeftGuiTex.transform.position.x, curMouse.y, bgLeftGuiTex.transform.position.z);
	            bgRightGuiTex.transform.position = new Vector3(bgRightGuiTex.transform.position.x, curMouse.y, bgRightGuiTex.transform.position.z);
	        }
	
            // After positioning, the background insets move 20 pixels up from the anchor.
            middleInset = bgMiddleGuiTex.guiTexture.pixelInset;
            middleInset.y = 20;
            bgMiddleGuiTex.guiTexture.pixelInset = middleInset;
            leftInset = bgLeftGuiTex.guiTexture.pixelInset;
            leftInset.y = 20;
            bgLeftGuiTex.guiTexture.pixelInset = leftInset;
            rightInset = bgRightGuiTex.guiTexture.pixelInset;
            rightInset.y = 20;
            bgRightGuiTex.guiTexture.pixelInset = rightInset;
        }
        


        // Cleared, so the tooltip disappears next frame unless hover sets a source again.
        TooltipGUI = string.Empty;
        TooltipScene = string.Empty;
    }

    /// <summary>
    /// Moves the background pieces to y = -30, off-screen, and clears the text and its bookkeeping;
    /// the tooltip panel stays active only when TooltipTopAlwaysVisible is set.
    /// </summary>
    public virtual void hideTooltip()
    {
        bgMiddleGuiTex.transform.position = new Vector3(bgMiddleGuiTex.transform.position.x, -30, bgMiddleGuiTex.transform.position.z);

        bgLeftGuiTex.transform.position = new Vector3(bgLeftGuiTex.transform.position.x, -30, bgLeftGuiTex.transform.position.z);

        bgRightGuiTex.transform.position = new Vector3(bgRightGuiTex.transform.position.x, -30, bgRightGuiTex.transform.position.z);

        tooltipText.guiText.text = string.Empty;
        TooltipIndexActive = string.Empty;
        TooltipActive = string.Empty;
        if (!TooltipTopAlwaysVisible) tooltipPanel.SetActive(false);

    }
	
	/// <summary>
	/// Places the cursor and picks its texture. With touch buttons pending it sits on the touched
	/// point, corrected by the camera rect like the buttons; otherwise it follows the pointer. A
	/// hidden cursor is parked at (-10, -10).
	/// </summary>
	public virtual void drawCursor()
	{
		if (TabletTouchControl && touchButtonsSet)
		{
			if (cursorVisible)
			{
				GuiCursor.transform.position = new Vector3(touchScreenCoords.x, touchScreenCoords.y, 6);
	
				// Recomputed here as well, so redrawTouchButtons sees current values even if the
				// camera rect changed.
				medY = 0.5f + touchCam.rect.y;
				difY = 1 - touchCam.rect.height;

				GuiCursor.transform.position = new Vector3(GuiCursor.transform.position.x, GuiCursor.transform.position.y + (medY - GuiCursor.transform.position.y)*difY, GuiCursor.transform.position.z);
			}
			else
			{
				GuiCursor.transform.position = new Vector3(-10, -10, 6);
			}
		}
		else
		{
			if (cursorVisible)
			{
				GuiCursor.transform.position = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 6);
			}
			else
			{
				GuiCursor.transform.position = new Vector3(-10, -10, 6);
			}
		}

        // With a mouse the texture comes from cursors by state: the GUI state if set, else the
        // scene state, else index 0. Touch mode always shows touch_point.
        if (!TabletTouchControl)
        {
            GuiCursor.guiTexture.texture = textureLibrary.cursors[0];

            if (cursorStateGUI > -1)
            {
                GuiCursor.guiTexture.texture = textureLibrary.cursors[cursorStateGUI];
            }
            else if (cursorStateScene > -1)
            {
                GuiCursor.guiTexture.texture = textureLibrary.cursors[cursorStateScene];
            }
        }
        else
        {
            GuiCursor.guiTexture.texture = textureLibrary.touch_point;
        }
	}

	/// <summary>
	/// Feedback states 1 to 3 restart the animation in that style at the pointer. State 4 keeps the
	/// animation playing where it is. State 0 stops it and drops it below the screen.
	/// </summary>
	public virtual void drawTouchFeedback()
	{
		if (touchFeedbackState > 0 && touchFeedbackState != 4)
		{
			MonoBehaviour.print("SetLive");
			((GUI_Texture_Animation)touchFeedbackObject.GetComponent(typeof(GUI_Texture_Animation))).setTouchFeedback(touchFeedbackState);

			touchFeedbackObject.transform.position = new Vector3(Input.mousePosition.x/Screen.width, Input.mousePosition.y/Screen.height, touchFeedbackObject.transform.position.z);
		}
		else if (touchFeedbackState == 4)
		{
			((GUI_Texture_Animation)touchFeedbackObject.GetComponent(typeof(GUI_Texture_Animation))).playing = true;
		}
		else
		{
			((GUI_Texture_Animation)touchFeedbackObject.GetComponent(typeof(GUI_Texture_Animation))).playing = false;
			touchFeedbackObject.transform.position = new Vector3(touchFeedbackObject.transform.position.x, -10, touchFeedbackObject.transform.position.z);
		}
	}
	
	/// <summary>
	/// Turns the requested cursor kind into a texture index and a feedback style, and stores the
	/// result as the GUI or the scene cursor. It reads interactableObjIndex, so that must already
	/// point at the hovered object.
	/// </summary>
	public virtual void setCursor(int cursorState, bool sceneOverlay)
    {
        // Feedback is reset unless touch buttons keep state 4.
        if(touchFeedbackState != 4)
        touchFeedbackState=0;
            
        // Kind 9 (empty hands over a scene object): use and look gives 3, use only 4, look only 6,
        // column 10 equal to 1 gives 3, and otherwise 0.
        if (cursorState == 9)
        {
            if (checkForInteraction(interactableObjIndex) && checkForLookAt(interactableObjIndex))
            {
                cursorState = 3;
            }
            else if (checkForInteraction(interactableObjIndex))
            {
                cursorState = 4;
            }
            else if (checkForLookAt(interactableObjIndex))
            {
                cursorState = 6;
            }
            else if (Int32.Parse(Data.aObj[interactableObjIndex, 10]) == 1)
            {
                cursorState = 3;
            }
            else
            {
                cursorState = 0;
            }
            
            touchFeedbackState = 1;
        }
        else if (cursorState == 11)
        {
            // Kind 11 (GUI item, empty hands): 3 if look is allowed, else 4.
            if (!checkForLookAt(interactableObjIndex))
            {
                cursorState = 4;
            }
            else
            {
                cursorState = 3;
            }              
        }
        else if (cursorState == 10)
        {
            // Kind 10 (carrying an item): a valid combination gives 5 with feedback 2, hovering
            // the carried item itself gives 1 with feedback 1, and anything else gives 1 with
            // feedback 3.
            if(inInventory)
                indexOfKombination = Data.GetObjKombi(interactableObjIndex, Data.curIndexOnMouse, ObjTypes.InvKombination);
            else
                indexOfKombination = Data.GetObjKombi(interactableObjIndex, Data.curIndexOnMouse, ObjTypes.SceneKombination);

            if (indexOfKombination != -1 && checkForKombination(indexOfKombination, interactableObjIndex))
            {
                
                cursorState = 5;
                    touchFeedbackState = 2;
            }
            else if (interactableObjIndex == Data.curIndexOnMouse)
            {
                touchFeedbackState = 1;
                cursorState = 1;
            }
            else
            {
                cursorState = 1;
                    touchFeedbackState = 3;
            }
        }
        else if (cursorState == 8)
        {
            // State 8 is passed through unchanged; any other kind becomes 0.
            cursorState = 8;
        }
        else
        {
            cursorState = 0;
        }
        if (sceneOverlay)
            cursorStateGUI = cursorState;
        else
            cursorStateScene = cursorState;

    }

    #endregion
    #region WalkMesh

    /// <summary>
    /// Walks the player to the clicked ground point, unless the click was outside the safe frame.
    /// </summary>
    public virtual void WalkOnMesh()
    {

        if (!Data.clickOutOfSafeFrame)
        {
            // The walk-mesh path tries a direct shot first, with y set to 0 on the target, then a
            // lookup via the 2D view; a click that reaches neither throws.
            if (newWalkMeshSolution)
            {
                var screenPos = Input.mousePosition;
                RaycastHit hit = new RaycastHit();

                if (walkMesh.TryShot(screenPos, ref hit, false))
                {
                    var target = new Vector3(hit.point.x, 0, hit.point.z);
                    interpreter.PlaySound(walkButtonClickSound);
                    ((NinaAction)Player.GetComponent(typeof(NinaAction))).ActionBG(target);
                }
                else
                {
                    if (walkMesh.FindWalkMeshVia2D(screenPos, ref hit))
                    {
                        interpreter.PlaySound(walkButtonClickSound);
                        ((NinaAction) Player.GetComponent(typeof (NinaAction))).ActionBG(hit.point);
                    }
                    else
                    {
                        throw new Exception("Klick bei  " + Input.mousePosition + " führte nicht zum WalkMesh!");
                    }
                }
                
            }
            else
            {
                // The older path casts up to 100000 units and accepts only a hit on an object with
                // the same name as WalkMeshPlane; with Data.camMove equal to 2 the walk is
                // skipped.
                RaycastHit hit;
                ray = Cam3D.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100000) && hit.collider.gameObject.name == WalkMeshPlane.name)
                {
                    if (Player != null)
                    if(Data.camMove != 2)
                        {
                            interpreter.PlaySound(walkButtonClickSound);
                            ((NinaAction)Player.GetComponent(typeof(NinaAction))).ActionBG(hit.point);
                        }
                }
                else
                {
                    GuiCursor.SetActive(false);
                }
            }
        }
    }
    
    #endregion
       
    #region ScrollFunctions

    /// <summary>
    /// Scrolls the scene while the player stands inside the edge zone. Example with
    /// scrollRegionWidth 0.2 and a 768-pixel-high screen: a player at viewport x 0.15 gives a left
    /// shift of (0.2 - 0.15) * 1024, which truncates to 51 pixels. The camera, any in-place touch
    /// feedback and scrollPanel are moved by that amount.
    /// </summary>
    public virtual void ScrollIfNessasary()
    {
        if (sceneIsScrollable)
        {
            Vector3 playerPosition = Cam3D.WorldToViewportPoint(Player.transform.position);
            Int32 screenShift = 0;

            if (playerPosition.x < scrollRegionWidth && scrollWidthLeft > scrolledPixel)
            {
                // The left shift uses the 4:3 width derived from the screen height, while the
                // right shift below uses Screen.width.
                screenShift = (Int32)((scrollRegionWidth - playerPosition.x)*(Screen.height*1.333333333f));
                scrolledPixel += screenShift;
                // Clamps at sceneScreenWidth*10/4; the part of the shift beyond the limit is taken
                // off.
                if (Mathf.Abs(scrolledPixel) > sceneScreenWidth*10/4)
                {
                    screenShift -= Mathf.Abs(scrolledPixel) - sceneScreenWidth*10/4;
                    scrolledPixel = sceneScreenWidth*10/4;
                }
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(screenShift);
                if (touchFeedbackState == 4) touchFeedbackObject.transform.Translate(new Vector3((float)-screenShift/Screen.width, 0, 0));
                // The panel moves by the pixel shift times scrollScale divided by the width of the
                // scroll range; equal left and right limits would divide by zero.
                scrollPanel.transform.Translate((screenShift*scrollScale)/(scrollWidthLeft-scrollWidthRight), 0, 0);
            }
            if (playerPosition.x > 1 - scrollRegionWidth && scrollWidthRight < scrolledPixel)
            {
                screenShift = (Int32)((playerPosition.x - (1 - scrollRegionWidth))*Screen.width);
                scrolledPixel -= screenShift;
                if (Mathf.Abs(scrolledPixel) > sceneScreenWidth*10/4)
                {
                    screenShift -= Mathf.Abs(scrolledPixel) - sceneScreenWidth*10/4;
                    scrolledPixel = -sceneScreenWidth*10/4;
                }
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(-screenShift);
                if (touchFeedbackState == 4) touchFeedbackObject.transform.Translate(new Vector3((float)-screenShift/Screen.width, 0, 0));
                scrollPanel.transform.Translate((-screenShift*scrollScale)/(scrollWidthLeft-scrollWidthRight), 0, 0);
            }
        }
    }

    /// <summary>
    /// Scrolls once so the player lands near the screen centre. The distance from centre is scaled
    /// by sceneScreenWidth*10/4 and clamped like the edge scrolling; at the end scrolledPixel is
    /// raised to scrollWidthLeft if it is below it.
    /// </summary>
    public virtual void ScrollJumpToPlayer()
    {
        if (sceneIsScrollable)
        {
            Vector3 playerPosition = Cam3D.WorldToViewportPoint(Player.transform.position);
            print("scrolled: " + scrolledPixel + "  - position: " + playerPosition.x);
            Int32 screenShift;
            //Spieler nach rechts verschieben
            if (playerPosition.x > 0.5f)
            {
                //Scroll nach rechts
                print("Scroll Nach rechts");
                // Player at viewport x 0.7 with sceneScreenWidth 800: (0.7 - 0.5) * 2000 gives a
                // shift of 400 pixels to the right.
                screenShift = (int)((playerPosition.x - 0.5f)*sceneScreenWidth*10/4);
                scrolledPixel -= screenShift;
                if (Mathf.Abs(scrolledPixel) > sceneScreenWidth*10/4)
                {
                    screenShift -= Mathf.Abs(scrolledPixel) - sceneScreenWidth*10/4;
                    scrolledPixel = -sceneScreenWidth*10/4;
                    print("Anschlag beim Scrollen");
                }
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(-screenShift);
                scrollPanel.transform.Translate((-screenShift*scrollScale)/(scrollWidthLeft-scrollWidthRight), 0, 0);
            }
                //Spieler nach links verschieben
            else if (playerPosition.x < 0.5f)
            {
                screenShift = (Int32)((0.5f - playerPosition.x)*sceneScreenWidth*10/4);
                // A left jump is made only if it would take scrolledPixel past scrollWidthLeft.
                if (scrolledPixel + screenShift > scrollWidthLeft)
                {
                    scrolledPixel += screenShift;
                    if (Mathf.Abs(scrolledPixel) > sceneScreenWidth*10/4)
                    {
                        screenShift -= Mathf.Abs(scrolledPixel) - sceneScreenWidth*10/4;
                        scrolledPixel = sceneScreenWidth*10/4;
                    }
                    ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(screenShift);
                    scrollPanel.transform.Translate((screenShift*scrollScale)/(scrollWidthLeft-scrollWidthRight), 0, 0);
                }
            }
            // For scrollWidthLeft 500 and scrolledPixel 200 the shift is 300, which brings the
            // offset to 500.
            if (scrolledPixel < scrollWidthLeft)
            {
                screenShift = (scrolledPixel - scrollWidthLeft)*(-1);
                scrolledPixel += screenShift;
                if (Mathf.Abs(scrolledPixel) > sceneScreenWidth*10/4)
                {
                    screenShift -= Mathf.Abs(scrolledPixel) - sceneScreenWidth*10/4;
                    scrolledPixel = sceneScreenWidth*10/4;
                }
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(screenShift);
                scrollPanel.transform.Translate((screenShift*scrollScale)/(scrollWidthLeft-scrollWidthRight), 0, 0);
            }
            playerPosition = Cam3D.WorldToViewportPoint(Player.transform.position);
            print("scrolled: " + scrolledPixel + "  - position: " + playerPosition.x);
        }
    }

    /// <summary>
    /// Resets the camera scroll, then sets it directly from the player's position. With
    /// sceneScreenWidth 800 and the player at x 0.3, (0.5 - 0.3) * 400 truncates to 80 and becomes
    /// 800, which lies inside the clamp range of -1999 to 2000.
    /// </summary>
    public virtual void ScrollToPlayer()
    {
        if (sceneIsScrollable)
        {
                scrolledPixel = 0;
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Reset();
                Vector3 playerPosition = Cam3D.WorldToViewportPoint(Player.transform.position);
                scrolledPixel = (Int32)((0.5f - playerPosition.x)*sceneScreenWidth/2)*10;
                if (scrolledPixel > sceneScreenWidth*10/4)
                {
                    scrolledPixel = sceneScreenWidth*10/4;
                }
                else if (scrolledPixel < 1 - sceneScreenWidth*10/4)
                {
                    scrolledPixel = 1 - sceneScreenWidth*10/4;
                }
                ((ScrollCamera)Cam3D.GetComponent(typeof (ScrollCamera))).Scroll(scrolledPixel);
        }
    }

    #endregion

    /// <summary>
    /// Starts the black fade and hides the cursor for the transition.
    /// </summary>
    public virtual void SceneFadeOut()
    {
        ((SceneFadeScript)sceneFadePlane.GetComponent(typeof (SceneFadeScript))).show();
        GuiCursor.SetActive(false);
    }

    public virtual void SceneFadeIn()
    {
        ((SceneFadeScript)sceneFadePlane.GetComponent(typeof(SceneFadeScript))).hide();
    }

    /// <summary>
    /// Only marks the video as running and unpaused, and leaves play mode.
    /// </summary>
    public virtual void PlayVideo(String path)
	{
        videoIsPaused = false;
        playMode = false;
	}
	
    /// <summary>
    /// Needs a scene object named "Video" with the movie texture components; pauses picture and
    /// sound together and shows the pause menu.
    /// </summary>
    public virtual void PauseVideo()
	{
        videoIsPaused = true;
        ((MMT.MobileMovieTexture)((TestMobileTexture)GameObject.Find("Video").GetComponent(typeof(TestMobileTexture))).GetComponent(typeof(MMT.MobileMovieTexture))).pause = true;
        interpreter.videoSound.Pause();
        videoPauseMenu.SetActive(true);
	}
	
    /// <summary>
    /// Counterpart of PauseVideo: resumes picture and sound and closes the pause menu.
    /// </summary>
    public virtual void continueVideo()
	{
        videoIsPaused = false;
        ((MMT.MobileMovieTexture)((TestMobileTexture)GameObject.Find("Video").GetComponent(typeof(TestMobileTexture))).GetComponent(typeof(MMT.MobileMovieTexture))).pause = false;
        interpreter.videoSound.Play();
        videoPauseMenu.SetActive(false);
	}
	
    /// <summary>
    /// Clears the subtitles, stops the video and its sound and resets the interpreter's video
    /// timer. In a menu this then loads the main menu scene; elsewhere it returns to play mode.
    /// </summary>
    public virtual void StopVideo()
	{
		if (Data.videoSubtitlesShowing) Data.videoSubtitlesShowing = false;
		
        Data.subtitlesNames = string.Empty;
        Data.subtitlesTexts = string.Empty;

        if (Data.menu)
        {
            if (videoPlaying)
            {
                ((TestMobileTexture) GameObject.Find("Video").GetComponent(typeof (TestMobileTexture))).Stop();
                videoPlaying = false;
            }
            interpreter.videoSound.Stop();
            GoToMainMenu();
            interpreter.videoTimer = -1;
        }
        else
        {
            if (videoPlaying)
            {
                ((TestMobileTexture) GameObject.Find("Video").GetComponent(typeof (TestMobileTexture))).Stop();
				
				videoPlaying = false;
            }
            interpreter.videoSound.Stop();
            interpreter.videoTimer = -1;
            playMode = true;
        }
	}

    #region Dialog

    /// <summary>
    /// Enters dialog mode: for a real index the dialog options are built and the inventory is
    /// cleared and opened to show them. The pause and play buttons are hidden in every case.
    /// </summary>
    public virtual void StartDialog( int index)
    {
        if (index != -1)
        {
            ((DialogSystem) dialogSystem.GetComponent(typeof (DialogSystem))).SetDialogOptions(index);
            inventory.ClearInv();
            showInventory();
        }
        inDialogState = true;
        pauseButton.SetActive(false);
        playButton.SetActive(false);
    }
    
    /// <summary>
    /// Hides the dialog and removes its buttons; the selection is cleared so the last dialog click
    /// does not act on the scene.
    /// </summary>
    public virtual void EndDialog()
    {
        ((DialogSystem)dialogSystem.GetComponent(typeof (DialogSystem))).Hide();
        ((DialogSystem)dialogSystem.GetComponent(typeof (DialogSystem))).DeleteButtons();

        interactableObject = null;
        interactableObjIndex = -1;
        inDialogState = false;
    }

    //Variablenmüll entsorgen

    public virtual void ResetDialog()
    {
        // Keeps dialog mode, resets the dialog system and closes the inventory.
        inDialogState = true;
        pauseButton.SetActive(false);
        playButton.SetActive(false);
        ((DialogSystem)dialogSystem.GetComponent(typeof (DialogSystem))).ResetDialog();
        
        inventory.hideInventory();
    }
    #endregion

    //KlickCheck
    public virtual bool checkForKombination(int combinationIndex, int ObjIndex)
    {
        // A combination row is usable when its column 13 is non-empty and its column 3 is empty.
        return (Data.aObj[combinationIndex, 13] != string.Empty && Data.aObj[combinationIndex, 3] == string.Empty);
    }

    /// <summary>
    /// Use is allowed when column 13 is non-empty or column 10 is 1, and column 8 is none of 1, 3
    /// or 4; for example column 8 "2" with a column-13 entry passes.
    /// </summary>
    public virtual bool checkForInteraction(int index)
    {
        if (Data.aObj[index, 13] != string.Empty || Int32.Parse(Data.aObj[index, 10]) == 1)
        {
            if (Int32.Parse(Data.aObj[index, 8]) != 1 && Int32.Parse(Data.aObj[index, 8]) != 3) 
            { 
                if (Int32.Parse(Data.aObj[index, 8]) != 4)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Look is allowed when column 11 is non-empty and column 8 is not 4; column 8 of 2 or 3 also
    /// blocks it, unless column 0 is 3.
    /// </summary>
    public virtual bool checkForLookAt(int index)
    {
        if (Data.aObj[index, 11] != string.Empty)
        {
            if ((Int32.Parse(Data.aObj[index, 8]) != 2 && Int32.Parse(Data.aObj[index, 8]) != 3) || Int32.Parse(Data.aObj[index, 0]) == 3)
            {
                if (Int32.Parse(Data.aObj[index, 8]) != 4)
                    return true;
            }
        }

        return false;
    }

    public virtual bool checkForTooltip(int index)
    {
        // Every object except those with column 8 equal to 3 shows a tooltip and can be selected.
        return (Int32.Parse(Data.aObj[index, 8]) != 3);
    }

    public virtual bool checkForOnMouseCombination(int index)
    {
        // Column 10 equal to 1 marks objects that are picked up for a combination when clicked.
        return Int32.Parse(Data.aObj[index, 10]) == 1;
    }

    //Szenen Initialisierung

    public virtual void GetSceneComponents(int sceneInd)
    {
    	// Reads the scene's SceneInfos, which must exist under that name, and sets shadows, scroll
    	// start, walk sound, cameras and close-up flags. Outside close-ups it also creates the
    	// player, wires the walk mesh and sets the scroll limits. InterfaceCam is cleared first,
    	// so it always ends up either the scene's interface camera or Cam2D.
    	InterfaceCam = null;
		
        SceneInfos props = (SceneInfos) GameObject.Find("SceneInfos").GetComponent(typeof (SceneInfos));

        //SchattenParameter

        if (props.shadowDistance == -1) shadowDistance = defaultShadowDistance;
        else shadowDistance = props.shadowDistance;

        // -1 in SceneInfos means start unscrolled.
        if (props.startScrolledPixel != -1) scrolledPixel = props.startScrolledPixel;
        else scrolledPixel = 0;

        // The scene's shadow distance is applied only while shadows are on.
        if (Data.shadow) QualitySettings.shadowDistance = shadowDistance;

        //WalkMesh

        if (props.walkMeshCenter == null) walkMeshCenter = null;
        else walkMeshCenter = props.walkMeshCenter;

        //Schritt
        walkSoundType = (walkSoundTypes)props.walkSoundType;

        //Kamera

        sceneIsCloseUp = props.isCloseUp;
        sceneIsMenu = props.noInventar;
        walkSoundVolume = props.walkSoundVolume;
        

        Cam2D = props.Cam2D;
        // Viewport from y 0.125 with height about 0.833, leaving a bar of one eighth at the bottom
        // and about 4 percent at the top; the touch button and cursor corrections rely on this
        // rect.
        Cam2D.camera.rect = new Rect(0F, (float)0.125, 1F, (float)0.833333);
        
        GameObject interfaceCam = GameObject.Find("Interface_Camera");
        if (interfaceCam != null)
        	InterfaceCam = interfaceCam.camera;
        else
        	InterfaceCam = Cam2D;
        

        // Follows the scene's 2D camera position.
        blackCam.transform.position = Cam2D.transform.position;
        sceneIndex = sceneInd;

        leftBlackPlane= GameObject.Find("PlaneLeft");
        rightBlackPlane= GameObject.Find("PlaneRight");

        if (!sceneIsCloseUp)
        {
            Cam3D = props.Cam3D;
            Cam3D.camera.rect = new Rect(0F, (float)0.125, 1F, (float)0.833333);
            //Player
            Player = (GameObject)Instantiate(Resources.Load("PlayerCharacters/" + PlayableCharacters[currentPlayerIndex]),
                                                new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
            // The player is created from Resources/PlayerCharacters, named from PCNames and
            // parented under the object "3D"; both arrays are indexed by currentPlayerIndex.
            Player.name = PCNames[currentPlayerIndex];
            Player.transform.parent = GameObject.Find("3D").transform;
                ((SetCharacterAnimations) Player.GetComponent(typeof (SetCharacterAnimations))).Idle();

            // A scene with a walk mesh uses the newer walking and receives the camera, step length
            // and layers; the player's NavMeshAgent offset is set to 0.
            if (props.walkMesh != null)
            {
                newWalkMeshSolution = true;
                walkMesh = props.walkMesh;
                walkMesh.cam = Cam3D;
                walkMesh.stepLength = walkMeshSteps;
                ((NavMeshAgent)Player.GetComponent(typeof(NavMeshAgent))).baseOffset = 0;
                walkMesh.layers = walkMeshLayer;
            }
            else
            {
                newWalkMeshSolution = false;
                print("Szene hat kein WalkMeshScript zugewiesen");
            }

            //FrameData
            sceneScreenWidth = props.sceneScreenWidth;
            sceneIsScrollable = props.scrollableScreen;
            WalkMeshPlane = props.WalkMeshPlane;
            audioSource.transform.position = Cam3D.transform.position;

            if (!props.forceSeperateSides)
            {
                // Without separate sides the limits are symmetric: sceneScreenWidth 800 gives
                // +2000 and -2000.
                scrollWidthLeft = sceneScreenWidth*10/4;
                scrollWidthRight = -sceneScreenWidth*10/4;
            }
            else
            {
                scrollWidthLeft = props.scrollWidthLeft;
                scrollWidthRight = props.scrollWidthRight;
            }
            if (props.DefaultWayPoint) defaultWayPoint = props.DefaultWayPoint;
        }
        else
        {
            audioSource.transform.position = Cam2D.transform.position;
            sceneIsScrollable = false;
        }

        // Scenes with an inventory close the in-game load/save panel and the inventory on entry.
        if (!props.noInventar)
        {
            ((MenuLoadSavePanel) GameObject.Find("PanelInGameLoadSave").GetComponent(typeof (MenuLoadSavePanel))).Hide();
            inventory.hideInventory();
        }
    }

    #region PlayerCharakterMenu

    /// <summary>
    /// Swaps the player character for the one at index (a decimal string) at the same position and
    /// rotation, destroys the old one and asks Loading to search again for global objects. A
    /// non-numeric index throws.
    /// </summary>
    public virtual void SetPlayer(String index) //Implementiert an sich einen TestSpielerWechsel)
    {
        currentPlayerIndex = Int32.Parse(index);
        GameObject tempPlayer =
            (GameObject) Instantiate(Resources.Load("PlayerCharacters/" + PlayableCharacters[Int32.Parse(index)]),
                                        Player.transform.position, Player.transform.rotation);
        tempPlayer.name = PCNames[currentPlayerIndex];
        tempPlayer.transform.parent = GameObject.Find("3D").transform;
        tempPlayer.transform.position = Player.transform.position;
        Destroy(Player);
        Loading load = (Loading) GameObject.Find("Loading").GetComponent("Loading");
        load.SearchForGlobalObjects();
        Player = tempPlayer;
		}
    
    //Wird nun mit einem Rotateparameter überladen  (da Waypoints im Inventar und im Actiondings zweimal codiert wurde)
    //nun nur noch einmalig im NoDestroyObject

    public virtual void SetPlayerPosition(string wayPointIndex)
    {
        // Places the player without taking the waypoint's rotation.
        SetPlayerPosition(wayPointIndex, false);
    }

    /// <summary>
    /// Moves the player onto waypoint "p" plus the index and stops any running action. A missing
    /// waypoint puts the player on defaultWayPoint and then throws.
    /// </summary>
    public virtual void SetPlayerPosition(string wayPointIndex, bool rotate)
    {
        GameObject waypoint = GameObject.Find("p" + wayPointIndex);
            
        if (waypoint != null)
        {
            Player.transform.position = waypoint.transform.position;
            ((NinaAction) Player.gameObject.GetComponent(typeof (NinaAction))).StopAction();
            if (rotate) Player.transform.rotation = waypoint.transform.rotation;
        }
        else
        {
            Player.transform.position = defaultWayPoint.transform.position;
            ((NinaAction)Player.gameObject.GetComponent(typeof(NinaAction))).StopAction();
            throw new Exception("Wegpunkt ' p" + wayPointIndex + " ' nicht vorhanden!");
        }
    }
#endregion
    #region MenuPlayerVars

    public virtual void TestPlayer(string index) //TestFunktion direkt im Szenenwechsel zu implementieren
    {
        // Only switches the index and refreshes the inventory; the player object itself is not
        // replaced.
        currentPlayerIndex = Int32.Parse(index);
        inventory.SetInv();
    }

    /// <summary>
    /// Copies the player's local position and rotation into the stored transform for the current
    /// character and records the current scene.
    /// </summary>
    public virtual void SavePlayerInfos()
    {
        PlayerPositions[currentPlayerIndex].localPosition = new Vector3(Player.transform.localPosition.x,
                                                                                        Player.transform.localPosition.y,
                                                                                        Player.transform.localPosition.
                                                                                            z);
        PlayerPositions[currentPlayerIndex].localEulerAngles = new Vector3(
            Player.transform.localEulerAngles.x, Player.transform.localEulerAngles.y, Player.transform.localEulerAngles.z);
        PlayerScenes[currentPlayerIndex] = Data.currentSceneIndex;
    }

    /// <summary>
    /// Reads one '#'-separated record per character in the form scene,x,y,z,rx,ry,rz;
    /// "3,1.5,0,2,0,90,0" gives scene 3, position (1.5, 0, 2) and rotation (0, 90, 0). The old
    /// transforms are destroyed first. There must be no more records than entries in PlayerScenes,
    /// and each record needs seven fields.
    /// </summary>
    public virtual void LoadCharacters(string data)
    {
        foreach (GameObject ua in GameObject.FindGameObjectsWithTag("PlayerTransform"))
            Destroy(ua);


        string[] posData = data.Split('#');
        for (Int32 i = 0; i < posData.Length; i++)
        {
            //Ganz normale Posten in einen temp ablegen
            #region XMLSetup


            string[] _posData = posData[i].Split(',');

            PlayerScenes[i] = Int32.Parse(_posData[0]);

            // Each stored transform is a new tagged GameObject with a NoDestroy component, so the
            // next load can find it by tag and destroy it.
            GameObject tempTransform = new GameObject();
            tempTransform.tag = "PlayerTransform";
            tempTransform.AddComponent(typeof (NoDestroy));
            PlayerPositions[i] = tempTransform.transform;

            (PlayerPositions[i]).localPosition = new Vector3(Single.Parse(_posData[1]), Single.Parse(_posData[2]), Single.Parse(_posData[3]));

            (PlayerPositions[i]).localEulerAngles = new Vector3(Single.Parse(_posData[4]), Single.Parse(_posData[5]), Single.Parse(_posData[6]));

            #endregion
        }
    }

    /// <summary>
    /// Same as the string overload, but every character starts in scene 0 at the origin with no
    /// rotation.
    /// </summary>
    public virtual void LoadCharacters()
    {
        foreach (GameObject ua in GameObject.FindGameObjectsWithTag("PlayerTransform"))
            Destroy(ua);

		for (Int32 i = 0; i < PlayableCharacters.Length; i++)
        {
            PlayerScenes[i] = 0;

            GameObject tempTransform = new GameObject();
            tempTransform.tag = "PlayerTransform";
            tempTransform.AddComponent(typeof (NoDestroy));
            PlayerPositions[i] = tempTransform.transform;

            (PlayerPositions[i]).localPosition = new Vector3(0,0,0);

            (PlayerPositions[i]).localEulerAngles = new Vector3(0,0,0);
        }
    }


    #endregion

    public virtual void LoadOptions()
    {
        // Delegates to the interpreter's sound options.
        interpreter.loadSoundOptions();
    }

    /// <summary>
    /// Mask 1 lets the player's NavMeshAgent walk on area 0 only.
    /// </summary>
    public virtual void ResetWalkMeshes()
    {
        ((NavMeshAgent) Player.GetComponent(typeof (NavMeshAgent))).walkableMask = 1;
    }

    public virtual void GoToMainMenu()
    {
        // Loads the menu scene by its number as a string.
        interpreter.LoadScene(Data.menuScene.ToString());
    }

    public virtual void ActivateTimeout()
    {
        // Returns to the system sleep setting only when Data.activateSleep allows it;
        // DeactivateTimeout keeps the screen on.
        if (Data.activateSleep) Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    public virtual void DeactivateTimeout()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public virtual void InterfaceShow(Boolean val)
    {
        print("InterfaceShow");
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so it stalls while Pause holds Time.timeScale at 0.
    /// </summary>
    public virtual IEnumerator WaitSomeTime(int timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
    }

    /// <summary>
    /// Counts real time, so it also ends while the game is paused.
    /// </summary>
    public virtual IEnumerator WaitSomeSystemTime(float timeToWait)
    {
        float start = Time.realtimeSinceStartup;
        while(Time.realtimeSinceStartup < start + timeToWait)
        {
            yield return null;
        }
    }
    
	/// <summary>
	/// Restores a save slot from its '|'-separated string: the character index, switch button,
	/// diary, character records and inventory come from parts 4 to 9. Part 10 holds '#'-separated
	/// object records whose four comma fields go into columns 3, 8, 9 and 10. Then timers are
	/// rebuilt and the saved scene loads.
	/// </summary>
	public virtual void LoadFromSlot(int index)
	{
	    string[] parts = (Data.aSaveGames[index]as string).Split('|'); //single save-entries include: |SceneNumber|SceneObjectData|Inventory|InventoryObjectData|playCharacterNumber|switchButton|skripts|availableChars
	    string sceneNumber = parts[0];
		string[,] aObj = Data.aObj;
		
	   	currentPlayerIndex = (Int32.Parse(parts[4]));
	   	Data.activeSwitchButton = int.Parse(parts[5]);
	   	((MenuDiaryPanel)Diary.GetComponent(typeof (MenuDiaryPanel))).Load(parts[6]);
	   	LoadCharacters(parts[7]);
		print(parts[7]);
	   	Data.setPlayerPosition = true;
	   	((Inventory) GameObject.Find("PanelInventory").GetComponent(typeof (Inventory))).Load(parts[8], parts[9]);
	   	
	   	String[] unPacked = parts[10].Split('#');
	    // The piece after the last '#' is not read; each earlier piece needs four comma fields.
	    for (int i = 0; i < unPacked.Length - 1; i++)
       	if (i<aObj.Length)
		{
           	string[] _unPacked = unPacked[i].Split(',');
            aObj[i,3] = _unPacked[0];
            aObj[i,8] = _unPacked[1];
            aObj[i,9] = _unPacked[2];
            aObj[i,10] = _unPacked[3];
        }

	   	String levelName = sceneNumber.ToString();

        // Timers are restored from column 3 of row Data.timersArray unless it holds "false".
        // "12$5.0$30$2.5" becomes timer 12 with 5.0 seconds and timer 30 with 2.5 seconds, and a
        // dangling odd entry is ignored.
        if (Data.aObj[Data.timersArray,3] != "false")
        {
            UnityScript.Lang.Array timers = (UnityScript.Lang.Array)Data.aObj[Data.timersArray, 3].Split('$');
            
            Data.timersActive = true;
            for (Int32 t = 0; t < timers.length / 2; t++)
            {
                Data.timerName.Push(timers[2*t]);
                Data.timer.Push(timers[2*t + 1]);
            }
        }
    
        // Music stops before the scene changes.
        interpreter.StopMusic();
        interpreter.LoadScene(levelName);
   }

    /// <summary>
    /// Counts every timer down by deltaTime; the values are kept as strings and parsed on every
    /// access. A timer that reaches 0 or below runs its row's action 13 and is removed together
    /// with its name, and the index steps back so the next timer is not skipped. Timers that are
    /// already negative are neither counted nor removed.
    /// </summary>
    public virtual void checkTimers()
    {
        if (Data.timer.length == 0) Data.timersActive = false;
        for (Int32 i = 0; i <= Data.timer.length - 1; i++)
        {
            if (Single.Parse(Data.timer[i] as string) >= 0)
            {
                Single t = Single.Parse(Data.timer[i] as string);
                t -= Time.deltaTime;
                Data.timer[i] = t.ToString();
                if (Single.Parse(Data.timer[i] as string) <= 0)
                {
                    runTimerFunction(Data.timerName[i] as string);
                    Data.timer.RemoveAt(i);
                    Data.timerName.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// The timer name is the Data.aObj row whose action 13 runs.
    /// </summary>
    public virtual void runTimerFunction(string index)
    {
        interpreter.SetAction(Int32.Parse(index), 13);
    }

    /// <summary>
    /// Same restore as LoadFromSlot, but from Data.autoSave, and every '#' piece of part 10 is
    /// read.
    /// </summary>
    public virtual void LoadAutoSave()
    {
        string[] parts = Data.autoSave.Split('|');
        //single save-entries include: |SceneNumber|SceneObjectData|Inventory|InventoryObjectData|playCharacterNumber|switchButton|skripts|availableChars|
		
        string sceneNumber = parts[0];
        string[,] aObj = Data.aObj;

        currentPlayerIndex = (Int32.Parse(parts[4]));
        Data.activeSwitchButton = int.Parse(parts[5]);
        ((MenuDiaryPanel)Diary.GetComponent(typeof(MenuDiaryPanel))).Load(parts[6]);
        LoadCharacters(parts[7]);
        print(parts[7]);
        Data.setPlayerPosition = true;
        ((Inventory)GameObject.Find("PanelInventory").GetComponent(typeof(Inventory))).Load(parts[8], parts[9]);

        String[] unPacked = parts[10].Split('#');
        for (int i = 0; i < unPacked.Length; i++)
            if (i < aObj.Length)
            {
                string[] _unPacked = unPacked[i].Split(',');
                aObj[i, 3] = _unPacked[0];
                aObj[i, 8] = _unPacked[1];
                aObj[i, 9] = _unPacked[2];
                aObj[i, 10] = _unPacked[3];
            }
        string levelName = sceneNumber.ToString();

        if (Data.aObj[Data.timersArray, 3] != "false")
        {
            UnityScript.Lang.Array timers = (UnityScript.Lang.Array)Data.aObj[Data.timersArray, 3].Split('$');

            Data.timersActive = true;
            for (Int32 t = 0; t < timers.length/2; t++)
            {
                Data.timerName.Push(timers[2 * t]);
                Data.timer.Push(timers[2 * t + 1]);
            }
        }

        interpreter.StopMusic();
        interpreter.LoadScene(levelName);
        print("AutoSave geladen");
    }
    
    public virtual void OnApplicationPause()
    {
        // Saves only outside menus, with input open and no video running; a running video is
        // paused instead.
        if (!Data.menu && !blockInput && !videoPlaying)
        {
            print("AutoSave");
            Data.SaveAutoSave();
        }
        if (videoPlaying) PauseVideo();
    }
    
    /// <summary>
    /// Hides the main interface and the loupes but leaves the side planes visible.
    /// </summary>
    public virtual void HideInterface()
    {
        interfacePanel.SetActive(false);
        HideLoupes();
        print("HideInterface");
    }


    public virtual void HideInterfaceFull()
    {
        interfacePanel.SetActive(false);
        interfaceSidePlanes.gameObject.SetActive(false);
        HideLoupes();
    }

    /// <summary>
    /// Shows the interface and its side planes; it does not bring back the loupes.
    /// </summary>
    public virtual void ShowInterface()
    {
        interfacePanel.SetActive(true);
        interfaceSidePlanes.gameObject.SetActive(true);
        print("ShowInterface");
    }
    
    /// <summary>
    /// Locks or unlocks player control. Locking drops a carried item, clears the feedback, closes
    /// the inventory and offers the pause button. Unlocking clears the tooltips, refreshes the
    /// inventory and hides both pause and play buttons.
    /// </summary>
    public virtual void BlockPlayerInput(Boolean block)
    {
		if (block)
		{
			stopObjKombination();
			
			print("BlockInput Aktive");
			touchFeedbackState = 0;
			blockInput = true;
			inventory.hideInventory();

			pauseButton.SetActive(true);
			playButton.SetActive(false);
		}
		else
		{
			hideTooltip();
			TooltipActive = string.Empty;
			TooltipGUI = string.Empty;
			TooltipScene = string.Empty;

			print("BlockInput InAktive");
			blockInput = false;
			inventory.SetInv();

			pauseButton.SetActive(false);
			playButton.SetActive(false);
		}
	}
    
    /// <summary>
    /// On iOS and Android, locks input and shows a rating popup in German when the text language is
    /// "ge", or in English otherwise. Input stays blocked until the popup's answer handler unlocks
    /// it; other platforms only log.
    /// </summary>
    public virtual void RatingRequest()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			BlockPlayerInput(true);
			
			IOSRateUsPopUp pop = null;
			string lang = LocalizationManager.locaManager.GetContentPath("text");
			
			if(lang == "ge")
			{
				pop = IOSRateUsPopUp.Create("Bewerten sie uns!", "Bitte bewerten sie Geheimakte Tunguska im App Store", "Bewerten", "Später", "Nein, Danke.");
			}
			else
			{
				pop = IOSRateUsPopUp.Create("Rate us!", "Please rate Secret Files Tunguska in the App Store", "Rate", "Remind me later.", "No, thanks.");
			}
			pop.addEventListener("complete", new DataEventHandlerFunction(RatingAnswer));
			
			print ("Hier könnte ihr Rating stehen");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			BlockPlayerInput(true);
			
			AndroidRateUsPopUp pop = null;
			string lang = LocalizationManager.locaManager.GetContentPath("text");
			
			if(lang == "ge")
			{
				pop = AndroidRateUsPopUp.Create("Bewerten sie uns!", "Bitte bewerten sie Geheimakte Tunguska im App Store", androidAppID, "Bewerten", "Später", "Nein, Danke.");
			}
			else
			{
				pop = AndroidRateUsPopUp.Create("Rate us!", "Please rate Secret Files Tunguska in the App Store", androidAppID, "Rate", "Remind me later.", "No, thanks.");
			}
			pop.addEventListener("complete", new DataEventHandlerFunction(RatingAnswerAndroid));
			
			print ("Hier könnte ihr Rating stehen");
		}
		else
		{
			print("Hier könnte ihr Rating stehen");
		}
		
    }

	/// <summary>
	/// Removes the listener, then unlocks input. "RATED" or "DECLINED" also turns off later rating
	/// requests and saves the game properties; any other answer only unlocks.
	/// </summary>
	public virtual void RatingAnswer(CEvent e)
	{
		(e.dispatcher as IOSRateUsPopUp).removeEventListener("complete", new DataEventHandlerFunction(RatingAnswer));
		string answer = (e.data).ToString();
		if ( answer == "RATED") 
		{
			Data.askRating = false;
			BlockPlayerInput(false);
			Data.SaveGameProperties();
		}
		else if( answer == "DECLINED") 
		{
			Data.askRating = false;
			BlockPlayerInput(false);
			Data.SaveGameProperties();
		}
		else BlockPlayerInput(false);
	}
	
	/// <summary>
	/// Android counterpart of RatingAnswer with the same rules.
	/// </summary>
	public virtual void RatingAnswerAndroid(CEvent e)
	{
		(e.dispatcher as AndroidRateUsPopUp).removeEventListener("complete", new DataEventHandlerFunction(RatingAnswerAndroid));
		string answer = (e.data).ToString();
		if ( answer == "RATED") 
		{
			Data.askRating = false;
			BlockPlayerInput(false);
			Data.SaveGameProperties();
		}
		else if( answer == "DECLINED") 
		{
			Data.askRating = false;
			BlockPlayerInput(false);
			Data.SaveGameProperties();
		}
		else BlockPlayerInput(false);
	}

	public virtual void LoadFromiCloud(MenuLoadSavePanel menu)
	{
	}

}
