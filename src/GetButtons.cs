/*
 * Handles pointer interaction every frame. A ray is cast from the 2D or 3D camera and its hits are
 * filtered by a layer chosen from Data state; the picked object's name goes to InputAnalysis, and
 * on a miss the tooltip and cursor are reset. Mouse height opens and closes the inventory, whose
 * panel moves through MoveObj. SetPanelText shows wrapped text with optional voice audio and sets
 * timer2, while Update counts timer1 down and fires TimerAction1, which branches on the shared
 * mode value. Start must run first, since it finds the GUI objects and adds the AudioSource the
 * text methods use.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Get buttons.
/// </summary>
public class GetButtons : MonoBehaviour {

	public Camera cam;
	public Camera cam2D;
	public GameObject preInvObj;
	public float distActive = 3;
	public AudioSource aSource;
	public AudioClip aClip;
	public GameObject btnBack;
	public GameObject btnObjViewBack;
	public Rect rect;
	public GameObject tooltipText;
	public Texture cursor;
	public Texture cursor_back;
	public Texture cursor_dialog;
	public Texture cursor_full;
	public Texture cursor_interact;
	public Texture cursor_interact_back;
	public Texture cursor_look;
	public Texture cursor_objekte;
	public Texture cursor_skip;
	public GameObject nina;
	public GameObject bgMiddleGuiTex;
	public GameObject bgLeftGuiTex;
	public GameObject bgRightGuiTex;
	public GameObject guiCursor;
	public Vector3 screenPos;
	
	public float posTT;
	
	public RaycastHit hit;
	
	public Ray ray;
	public GameObject go;
	
	public bool statusInv; // true = sichtbar, false = unsichtbar
	
	public int click;
	public GameObject clickObj;
	
	public int mode; // 0 = versteckt, 1 = Interact, 2 = Text

	public Vector3 worldPoint;
	
	public int index;
	public int index2;
	public GameObject sceneObj;
	public GameObject icon;
	/// <summary>
	/// -1 means idle; a positive value counts down by frame time and, once it falls into (-1, 0],
	/// Update calls TimerAction1 once and sets it back to -1.
	/// </summary>
	public float timer1 = -1, timer2 = -1;
	public int indClick;
	public int indUnder;
	public int indKombi;
	public int indTest;
	public Vector3 pos;
	public string kombiName = string.Empty;
	public GameObject player;
	public float dist;
	public int textMode; // 0 = versteckt, 1 = Interact, 2 = Text
	public bool invVisible; // false = unsichtbar, true = sichtbar
	public float xFactor;
	public float yFactor;
	
	public GameObject goTextPanel;
	public GameObject goText;
	public GameObject proObj;
	public bool klick;
	public string curObj = string.Empty;
	public int indexSave = -1;
	public bool guiActive;
	private GameObject panelObjView;
	private bool viewRot;
	private int myMask;
	public bool choose2D = true;

	public bool tooltipOnTop = false;
	public float tooltipPositionY = .95f;

	private GameObject[] ignoredObjects;
	private Texture2D textureMap;
	private Vector2 pixelUV;
	private GameObject maskHit;
	private Color maskHitColor;
	private float maskHitAlpha;
	private bool whileEND;
	private GameObject emptyObj;
	private bool overObj;

	
	public void Start () {
		
		// Scale factors against a 1920x1080 reference, e.g. a 1280-pixel-wide screen gives xFactor
		// 0.667.
		xFactor = (Screen.width / 1920.0f);
		yFactor = (Screen.height / 1080.0f);
		
		guiCursor = GameObject.Find("GUI-Cursor");
		bgMiddleGuiTex = GameObject.Find("bgMiddleGuiTex");
		bgLeftGuiTex = GameObject.Find("bgLeftGuiTex");
		bgRightGuiTex = GameObject.Find("bgRightGuiTex");
		
		goTextPanel = GameObject.Find("GUI-TextPanel");
		goText = GameObject.Find("GUI-Text");
		goText.guiText.font.material.color = new Color32(255,255,255,255);
		
		tooltipText = GameObject.Find("TooltipText");
		tooltipText.guiText.anchor = TextAnchor.MiddleCenter;
		
		rect = tooltipText.guiText.GetScreenRect();

		aSource = gameObject.AddComponent("AudioSource") as AudioSource;
		Screen.showCursor = false;
		
	
		// The empty text gives the panel its x and z placement, then ResetPanelText drops panel
		// and text to y -1 so both start hidden with textMode 0.
		SetPanelText(string.Empty);
		ResetPanelText();
		
		nina = GameObject.Find("Nina");
		panelObjView = GameObject.Find("PanelObjView");
		btnObjViewBack = GameObject.Find("BtnObjViewBack");
		btnBack = GameObject.Find("CloseupBack");
	}
	
	public void Update () {
		click = -1;
		overObj = false;
		
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))	klick = false;
		
		if(timer1 <= 0 && timer1 > -1){
			timer1 = -1;
			TimerAction1();
		}else if(timer1 > 0) timer1 -=	Time.deltaTime;
		
		
		
		// A hidden inventory with no text picks objects under the pointer, text mode 2 shows only
		// the skip cursor, and an open inventory just waits for the pointer to leave it.
		if(!invVisible){
			
			if(textMode != 2){
				
				
				if(choose2D) ray = cam2D.ScreenPointToRay(Input.mousePosition);
				else{ 
					if(Data.viewActive == false){ 
						if(Data.camCount > 0){ 
							ray = Data.aCams[Data.curCam].ScreenPointToRay(Input.mousePosition);
						}
						else ray = cam.ScreenPointToRay(Input.mousePosition);
					}	
					else ray = cam.ScreenPointToRay(Input.mousePosition);
				}
				
				// One layer is pickable at a time: 9 while a view is active, 11 when camMove is 2,
				// else 10.
				if(Data.viewActive) myMask = 1 << 9;
				else if (Data.camMove == 2) myMask = 1 << 11;
				else myMask = 1 << 10;
				
				if(Physics.Raycast(ray, out hit, 100000, myMask) && ((1 << hit.collider.gameObject.layer) & myMask) != 0){

					if(!guiActive){
						if(choose2D){
							clickObj = Get2DObject(ray);
							if(clickObj) InputAnalysis(clickObj.name);
						}
						else{
							clickObj = hit.collider.gameObject;
							InputAnalysis(hit.collider.gameObject.name);}
					}
				}
				else
				{
					// While an item is carried the cursor shows cursor_back, and a right click
					// drops it by clearing both carried indices.
					if(Data.curIconOnMouse != -1){	
						setTooltip(new Vector3(10000,10000,10000),string.Empty);
						guiCursor.guiTexture.texture = cursor_back;
						if(Input.GetMouseButtonDown(1)){
							Data.curIconOnMouse = -1;
							Data.curIndexOnMouse = -1;
						}
					}
					else {
						setTooltip(new Vector3(10000,10000,10000),string.Empty);
						guiCursor.guiTexture.texture = cursor;
					}
				}
				
				
				
				// Mouse y counts from the bottom edge: the inventory opens at 10 pixels or less
				// and closes only above 162, so moving within that band toggles nothing.
				if(Input.mousePosition.y <= 10){
					invVisible = true;
				}
			}
			
			else{
				if(Input.GetMouseButtonDown(1)){
					
				}
				setTooltip(new Vector3(10000,10000,10000),string.Empty);
				guiCursor.guiTexture.texture = cursor_skip;
			}
		}
		else {
			
			if(Input.mousePosition.y > 162){
				invVisible = false;
			}
			
			else{
				
				if(Input.GetMouseButtonDown(1)){
					if(!klick){
						if(mode == 2){
						}
						else if(mode == 1){
						}
					}
				}
			}
		}
		if(viewRot){
			var zw = GameObject.Find("PanelObjView").transform.Find("steinkopf").transform.localEulerAngles.y + Time.deltaTime * 25;
			var vec = GameObject.Find("PanelObjView").transform.Find("steinkopf").transform.localEulerAngles;
			vec.y = zw;
			GameObject.Find("PanelObjView").transform.Find("steinkopf").transform.localEulerAngles = vec;
		}
	}

	/// <summary>
	/// Peels through stacked layer-10 objects along the ray: each hit is tagged IgnoredRC and moved
	/// to layer 2, which default raycasts skip, so the next cast finds the object behind it. A
	/// non-MASK object is taken where its texel alpha is above zero, a MASK object only where the
	/// texel is exactly white. Example: a transparent spot on A in front of opaque B skips A and
	/// returns B, and ResetIgnored puts A back on layer 10.
	/// </summary>
	public virtual GameObject Get2DObject(Ray myRay){
		ResetIgnored();

		while(!whileEND){
			if(Physics.Raycast(ray, out hit) && hit.collider.gameObject.layer == 10){
				hit.collider.gameObject.tag = "IgnoredRC";
				hit.collider.gameObject.layer = 2;
				GetMaskColor();

				if(hit.collider.gameObject.name.Substring(0,4) != "MASK" && maskHitAlpha > 0)
				{
					whileEND = true;
					ResetIgnored();
					return hit.collider.gameObject;
				}
				
				if(hit.collider.gameObject.name.Substring(0,4) == "MASK" && maskHitColor == Color.white)
				{
					whileEND = true;
					ResetIgnored();
					return hit.collider.gameObject;
				}
			}
			
			else 
			{
				ResetIgnored();
				whileEND	= true;
			}
		}
		return emptyObj;
	}

	/// <summary>
	/// Restores every IgnoredRC object to layer 10 and Untagged and clears whileEND; it runs before
	/// and after each search so no object stays hidden from raycasts.
	/// </summary>
	public virtual void ResetIgnored(){
		whileEND = false;
		ignoredObjects = GameObject.FindGameObjectsWithTag("IgnoredRC");
		for(var i=0; i < ignoredObjects.Length;i++){
			ignoredObjects[i].tag = "Untagged";
			ignoredObjects[i].layer = 10;
		}
	}

	/// <summary>
	/// hit.textureCoord is only filled for mesh colliders and GetPixel needs a readable texture.
	/// Example: UV (0.5, 0.25) on a 256x128 texture samples pixel (128, 32); fractions round up.
	/// </summary>
	public virtual void GetMaskColor(){
		//Get the material's texture
		textureMap = hit.transform.renderer.material.mainTexture as Texture2D;

		//Get the texture pixel UV coordinate
		pixelUV = hit.textureCoord;
		
		//Scale the pixel UV according to texture size
		pixelUV.x *= textureMap.width;
		pixelUV.y *= textureMap.height;
		
		//Get the color from texture pixel
		maskHitColor = textureMap.GetPixel(Mathf.CeilToInt(pixelUV.x), Mathf.CeilToInt(pixelUV.y));
		maskHitAlpha = textureMap.GetPixel(Mathf.CeilToInt(pixelUV.x), Mathf.CeilToInt(pixelUV.y)).a;
	}

	public virtual void InputAnalysis(string para){

	}
	
	public virtual void GuiAction(string para, int typ){
		
	}
	
	/// <summary>
	/// Branches on mode when timer1 expires. Mode 1 becomes 5 and sends action 10 for index to the
	/// Interpreter if the inventory is closed; if it is open, the icon is set, the inventory is
	/// closed and mode becomes 7. Mode 2 returns to 0 and hides the text. Mode 7 forwards index,
	/// indUnder and indKombi when indKombi is set and that row's column 0 is "9".
	/// </summary>
	public virtual void TimerAction1(){
		if(mode == 1){
			mode = 5;
			if(!statusInv){	
				(GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter)) as Interpreter).SetAction(index,10);
			}
			else{
				
				SetIcon(index);
				InvOff();
				
				mode = 7;
				print("mode = " + mode);
			}
		}else if(mode == 2){
			
			mode = 0;
			ResetPanelText();
			
		}else if(mode == 7){
			
			if (indKombi > -1) {
				if (Data.aObj[indUnder,0] == "9")
					(GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter)) as Interpreter).SetAction(index,indUnder,indKombi,10);
			}
		}
		
	}
	
	/// <summary>
	/// Hides the text and sets Data.interpreterWork; mode 8, set by InvOnInterpreter, survives, and
	/// any other mode returns to 0.
	/// </summary>
	public virtual void TimerAction2(){
		print("GB1");
		Data.interpreterWork = true;
		ResetPanelText();
		if(mode != 8) mode = 0;
		
	}
	
	/// <summary>
	/// Takes text, optionally followed by '|' and a Resources path to a voice clip. The text sits
	/// at z 2.1, in front of the panel at z 2, and its y is 81 pixels above the bottom in viewport
	/// units, e.g. 0.075 at 1080 pixels high.
	/// </summary>
	public virtual void SetPanelText(string para){
		var ar = para.Split(new char[]{"|"[0]});
		
		var panelPos = goTextPanel.transform.position;
		panelPos.x = 0;		
		panelPos.y = 0;
		panelPos.z = 2;
		goTextPanel.transform.position = panelPos;
		
		var textPos = goText.transform.position;
		textPos.x = 0.5f;		
		textPos.y = 81f / Screen.height;
		textPos.z = 2.1f;
		goText.transform.position = textPos;
		
		var words = ar[0].Split(" "[0]);
		var txt1 = string.Empty;
		var txtZw = string.Empty;
		var txt2 = string.Empty;
		
		// Greedy word wrap: each word is appended and the text measured, and when it grows wider
		// than the screen the previous fitting line is committed with a newline while the current
		// word starts the next. Example: if "a b c " is too wide, txt2 becomes "a b \n" and the
		// line restarts at "c ".
		for(var i=0; i < words.Length;i++){
			
			txt1 = txt1 +  words[i] + " ";
			goText.guiText.text = txt1;
			rect = goText.guiText.GetScreenRect();
			
			if(rect.width > Screen.width){
				txt2 = txt2 + txtZw + "\n";
				txt1 = words[i] + " ";
			}
			
			txtZw = txt1;
		}
		
		txt2 = txt2 + txtZw;
		goText.guiText.text = txt2;
		
		
		textMode = 2;
		
		klick = true;
				
		
		
		// timer2 becomes the clip length when the clip loads, else 0.05 seconds per character,
		// e.g. 40 characters give 2 seconds; timer1 is reset so a pending TimerAction1 does not
		// fire.
		if(ar.Length > 1){
			aClip = Resources.Load(ar[1]) as AudioClip;
			
			if(aClip != null){
				aSource.clip = aClip;
				aSource.Play();
				timer2 = aClip.length;
				timer1 = -1;
			}
			else{
				print(ar[1] + " nicht gefunden!");
				timer2 = TextTime(ar[0]);
				timer1 = -1;
			}
		}
		else {
			timer2 = TextTime(ar[0]);
			timer1 = -1;
		}
	}
	
	public virtual float TextTime(string para){
		return para.Length * 0.05f;
	}
	
	public virtual void ResetPanelText(){
		
		Debug.Log("Immernoch ResetPanelText aktiv!");
		textMode = 0;
		var panelPos = goTextPanel.transform.position;
		panelPos.y = -1;
		goTextPanel.transform.position = panelPos;
		var textPos = goText.transform.position;
		textPos.y = -1;
		goText.transform.position = textPos;
		aSource.Stop();
		print("GB2");
		Data.interpreterWork = true;
		timer2 = -1;
		
	}
	
	public virtual void PanelTextOff(){
		print("PanelTextOff");
		mode = 0;
	}
	
	public virtual void SetIcon(int pIndex){
		index = pIndex;
	}
	
	
	
	public virtual void InvOnInterpreter(){
		InvOn();
		kombiName = Data.aObj[index,2];
		mode = 8;
	}
	
	/// <summary>
	/// statusInv guards both directions so the panel only moves when the state changes: -0.4 shows
	/// it, -5.3 hides it.
	/// </summary>
	public virtual void InvOn(){
		if(!statusInv){	
			(GameObject.Find("PanelInventory").GetComponent(typeof(MoveObj)) as MoveObj).setPos(-0.4f);
			statusInv = true;
		}
	}
	
	public virtual void InvOff(){
		if(statusInv){
			(GameObject.Find("PanelInventory").GetComponent(typeof(MoveObj)) as MoveObj).setPos(-5.3f);
			statusInv = false;
		}
		
	}
	
	public virtual void SetLoupe(){
		go = GameObject.Find("PanelInventory");
		(go.GetComponent(typeof(Inventory)) as Inventory).ShowLoupes(null);
	}
	
	public virtual void HideLoupes(){
		go = GameObject.Find("PanelInventory");
		(go.GetComponent(typeof(Inventory)) as Inventory).HideLoupes();
	}
	
	public virtual void SetBtnCloseupBack(int para){
	}
	
	public virtual void SetBtnObjViewBack(int para){
	}
	
	public virtual void SetPanelObjView(){
	}
	
	public virtual void ClosePanelObjView(){
		
	}
	
	public virtual void setTooltip(Vector3 screenPos, string text2){
	}
}
