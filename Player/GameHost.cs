// The host's part of Unity for this game: the scenes (built in code, with the objects and fields the scripts look up),
// the prefabs, the frame loop and the person's input. The Player program and the tests both run the game through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Builds every scene and prefab of the game in code and then drives it frame by frame with
	/// mouse, touch and key input. Start has to run first: it sets the blank texture and the click
	/// sound that the builders assign, registers the level builders and builds the boot scene. The
	/// other public methods read back the objects that those builders made.
	/// </summary>
	public static class GameHost
	{
		/// <summary>
		/// Each Step advances the engine by one thirtieth of a second, and Wait turns seconds into
		/// whole frames with this value.
		/// </summary>
		public const float FrameTime = 1f / 30;
		// The game's download server (language packs, screenplay updates): on this machine.
		public static string Server = "http://127.0.0.1:8765/";
		/// <summary>
		/// A 4×4 texture made anew by each Start. It is assigned to most texture fields built here,
		/// so those fields hold a texture rather than null.
		/// </summary>
		static Texture2D blank;
		/// <summary>
		/// Loaded in each Start and given as the click sound to the feedback of every button made
		/// by Button or PlaneButton, and to the game's sound fields.
		/// </summary>
		static AudioClip click;

		// Starts the game as the device would: settings, levels, prefabs, the boot scene's "Loading" object.
		public static void Start(string dataDir, RuntimePlatform platform, string resources, int width = 1024, int height = 768)
		{
			// Engine state and then the game's static fields go back before any setup, so a second
			// Start in the same process begins from the same state as the first.
			Engine.Reset();
			ResetStatics();
			// The resolution is set before anything is built. ScreenPoint and OnScreen test
			// positions against Screen.width and Screen.height.
			Screen.SetResolution(width, height, true);
			Resources.folder = resources;
			// The directory must exist before its full path is taken. For dataDir "run",
			// persistentDataPath becomes the absolute path of "run" and dataPath becomes that path
			// followed by "/Game.app/Data".
			Directory.CreateDirectory(dataDir);
			Application.persistentDataPath = Path.GetFullPath(dataDir);
			Application.dataPath = Application.persistentDataPath + "/Game.app/Data";
			Application.platform = platform;
			iCloudStore.folder = null;
			blank = new Texture2D(4, 4) { name = "blank" };
			// This comes after Resources.folder is set above, because the clip is read from that
			// folder.
			click = (AudioClip)Resources.Load("Sounds/effects/click", typeof(AudioClip));
			// Each level name maps to a builder. Room1 and Room2 share BuildRoom and differ only
			// in its hall flag.
			Engine.RegisterLevel("Game", BuildGame);
			Engine.RegisterLevel("MainMenu", BuildMainMenu);
			Engine.RegisterLevel("Room1", () => BuildRoom(false));
			Engine.RegisterLevel("Room2", () => BuildRoom(true));
			Engine.RegisterLevel("SafeCloseUp", BuildCloseUp);
			Engine.RegisterLevel("StarMapCloseUp", BuildStarMap);
			// The player character is built once as a prefab and registered under this resource
			// path, so a load of that path yields it.
			Resources.Register("PlayerCharacters/Nina", Prefab(BuildNina));
			// The boot scene is built at once rather than registered. It is one "Loading" object
			// carrying the loading, cloud and localization scripts, with Russian as the only
			// bundled language.
			Engine.Build(() =>
			{
				GameObject loading = Obj("Loading", null, 0, 0, 0);
				loading.AddComponent<MeshRenderer>();
				loading.AddComponent<Loading>();
				loading.AddComponent<myiCloudManager>();
				LocalizationManager loca = loading.AddComponent<LocalizationManager>();
				loca.bundleLanguages = new[] { LocaManagerEdit.Language.Russian };
			});
		}

		// A new start is a new process: the game's static state goes back to how the process began.
		static readonly Type[] statics = { typeof(Data), typeof(CData), typeof(LocalizationManager), typeof(Inventory), typeof(GUI_ScaleAndPositionMain), typeof(Upsight), typeof(RateUsPopUp) };
		/// <summary>
		/// A snapshot of every settable static field of the listed types, taken when GameHost's
		/// static fields are initialised, which is no later than the first ResetStatics. Const and
		/// readonly fields are skipped because SetValue cannot write them. `statics` is declared
		/// above this field so that it is already set when this initializer reads it; in the other
		/// order it would still be null here.
		/// </summary>
		static readonly Dictionary<System.Reflection.FieldInfo, object> initial = statics
			.SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

		/// <summary>
		/// Writes the snapshot back into every recorded field. Arrays get a shallow clone, so the
		/// game writing into an array never alters the snapshot used by the next Start. A non-null
		/// reference field other than string, whose declared type has a public parameterless
		/// constructor, gets a brand-new instance; a List field, for example, comes back empty even
		/// if it began with items. Null, string, value-type and other fields get exactly the
		/// recorded value.
		/// </summary>
		static void ResetStatics()
		{
			foreach (KeyValuePair<System.Reflection.FieldInfo, object> f in initial)
			{
				object v = f.Value;
				// The constructor is looked up on the field's declared type. A field declared as
				// an interface or abstract type finds none, so it keeps the recorded object.
				if (v is System.Array) v = ((System.Array)v).Clone();
				else if (v != null && !(v is string) && !f.Key.FieldType.IsValueType && f.Key.FieldType.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(f.Key.FieldType);
				f.Key.SetValue(null, v);
			}
		}

		// ---- building blocks ----

		static GameObject Obj(string name, GameObject parent, float x, float y, float z)
		{
			// The parent is set before localPosition, so the position is relative to the parent.
			// With no parent it is a world position.
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// The pixel inset is centred on the object's position: w=220, h=40 gives the rect (-110,
		/// -20, 220, 40). Positions such as -10 or 1.5 put the element off screen, and ScreenPoint
		/// and OnScreen then treat it as not shown.
		/// </summary>
		static GameObject Gui(string name, GameObject parent, float x, float y, float z, float w, float h)
		{
			GameObject go = Obj(name, parent, x, y, z);
			GUITexture t = go.AddComponent<GUITexture>();
			t.texture = blank;
			t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
			return go;
		}

		/// <summary>
		/// Layer 2 is Unity's Ignore Raycast layer. Show leaves layer-2 objects out of its button
		/// list; BuildGame's dialog option prefab resets this layer to 0.
		/// </summary>
		static GameObject Text(string name, GameObject parent, float x, float y, float z, string text = "")
		{
			GameObject go = Obj(name, parent, x, y, z);
			go.AddComponent<GUIText>().text = text;
			go.layer = 2;
			return go;
		}

		/// <summary>
		/// The defaults give a 220×40 bar at depth 10. The feedback component is added before T,
		/// and T is returned so callers can set its fields, or take .gameObject when they need the
		/// object.
		/// </summary>
		static T Button<T>(string name, GameObject parent, float x, float y, float z = 10, float w = 220, float h = 40) where T : Component
		{
			GameObject go = Gui(name, parent, x, y, z, w, h);
			GUI_Button_Feedback f = go.AddComponent<GUI_Button_Feedback>();
			f.normalTexture = blank;
			f.clickSound = click;
			return go.AddComponent<T>();
		}

		// A hotspot of the 2D picture: a textured plane on layer 10 that Cam2D sees.
		static GameObject Hotspot(string name, float x, float y, float w, float h)
		{
			// The plane has no parent, so x and y are world units. A unit box collider scaled by
			// w×h covers exactly the plane: Hotspot("Door", -6.5, 1, 2, 5) spans x -7.5 to -5.5
			// and y -1.5 to 3.5. ScreenPoint raycasts against that collider to click it.
			GameObject go = Obj(name, null, x, y, 0);
			go.layer = 10;
			go.transform.localScale = new Vector3(w, h, 1);
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
			go.AddComponent<MeshRenderer>().material.mainTexture = blank;
			return go;
		}

		/// <summary>
		/// The builder runs inside Engine.Build, and the lambda hands the built object out through
		/// the captured local variable before MakePrefab turns it into a prefab. Builders may call
		/// Prefab again inside, as SavePanel's slot prefab does through Button.
		/// </summary>
		static GameObject Prefab(Func<GameObject> build)
		{
			GameObject prefab = null;
			Engine.Build(() => prefab = build());
			Engine.MakePrefab(prefab);
			return prefab;
		}

		/// <summary>
		/// Names are compared by value, so only clips named like the first one loop and every other
		/// clip plays once. Callers that need the first clip to play once, like the fade and
		/// credits clips, reset its wrapMode afterwards.
		/// </summary>
		static Animation Clips(GameObject go, params string[] names)
		{
			Animation a = go.AddComponent<Animation>();
			foreach (string n in names) a.AddClip(new AnimationClip(n, 1) { wrapMode = n == names[0] ? WrapMode.Loop : WrapMode.Once }, n);
			return a;
		}

		static Camera Camera2D(string name)
		{
			// The camera stands at z -10. An orthographic size of 5 shows world y from -5 to 5,
			// the range the hotspots use. ScreenPoint tries cameras from the highest depth down,
			// so depth 1 makes it come before cameras left at a lower depth.
			Camera c = Obj(name, null, 0, 0, -10).AddComponent<Camera>();
			c.orthographicSize = 5;
			c.depth = 1;
			return c;
		}

		// ---- the player character prefab ----

		static GameObject BuildNina()
		{
			// Layer 15 is the layer that mgs.layer3DObjects selects and that Show lists as a
			// hotspot layer. The animation names given to SetCharacterAnimations match the clips
			// added on the next line.
			GameObject nina = Obj("Nina", null, 0, 0, 0);
			nina.layer = 15;
			Clips(nina, "idle", "walk", "talk", "talkEnd");
			SetCharacterAnimations s = nina.AddComponent<SetCharacterAnimations>();
			s.idleAnimation = "idle"; s.speakingAnimation = "talk"; s.speakEndAnimation = "talkEnd";
			s.additiveAnimationNames = new string[0]; s.sameLayerAnimationNames = new string[0]; s.speakingBones = new Transform[0]; s.loopingAnimations = new[] { "idle" };
			nina.AddComponent<NavMeshAgent>().speed = 8;
			nina.AddComponent<NinaAction>();
			return nina;
		}

		// ---- level "Game": what lives through the whole game ----

		static void BuildGame()
		{
			// The object is named "Main" because BuildMainMenu finds MainGameScript by that name,
			// so the Game level has to be built before MainMenu.
			GameObject main = Obj("Main", null, 0, 0, 0);
			MainGameScript mgs = main.AddComponent<MainGameScript>();
			main.AddComponent<NoDestroy>();
			SpeakerColors speakers = main.AddComponent<SpeakerColors>();
			speakers.characters = new[]
			{
				new Character { speakerId = "nina", unityName = "Nina", displayName = "Nina" },
				new Character { speakerId = "prof", unityName = "Professor", displayName = "Professor" },
			};
			TextureLibrary textures = main.AddComponent<TextureLibrary>();
			textures.cursor = textures.touch_point = blank;
			// Twelve cursor slots, each holding the same blank texture.
			textures.cursors = Enumerable.Range(0, 12).Select(i => (Texture)blank).ToArray();

			GameObject gui = Obj("GUI", null, 0, 0, 0);
			gui.AddComponent<NoDestroy>();
			mgs.appID = "000000000"; mgs.androidAppID = "com.example.tunguska";
			mgs.PlayableCharacters = new[] { "Nina" };
			mgs.PCNames = new[] { "Nina" };
			mgs.GameProgressArrayLength = 4;
			mgs.InvAlwaysVisible = true;
			mgs.whiteTreshhold = 0.9f;
			// 1 << 15 = 32768 selects layer 15, where Nina and the Professor are put. 1 << 8 = 256
			// selects layer 8, the WalkMesh floor that BuildRoom makes.
			mgs.layer3DObjects = 1 << 15;
			mgs.walkMeshLayer = 1 << 8;
			mgs.TooltipOnTop = true;
			mgs.scrollRegionWidth = 0.3f;
			mgs.interactButtonClickSound = mgs.walkButtonClickSound = mgs.setButtonsSound = mgs.successKombiSound = mgs.failKombiSound = click;
			mgs.autoSavePanel = Gui("AutoSavePanel", gui, 0.9f, 0.9f, 20, 80, 80);
			// y = -10 starts the touch feedback far below the screen, so it is not shown until it
			// is moved.
			mgs.touchFeedbackObject = Gui("TouchFeedback", gui, 0.5f, -10, 20, 40, 40);
			mgs.touchFeedbackObject.AddComponent<GUI_Texture_Animation>().textures = new[] { blank, blank, blank };
			mgs.tooltipPanel = Gui("TooltipPanel", gui, 0.5f, 0.97f, 15, 1024, 40);
			mgs.tooltipPanel.AddComponent<GUI_ScaleAndPosition_Advanced>();
			mgs.tooltipText = Text("TooltipText", gui, 0.5f, 1, 16);
			mgs.bgLeftGuiTex = Gui("TooltipLeft", gui, 0.5f, -30, 14, 20, 30);
			mgs.bgMiddleGuiTex = Gui("TooltipMiddle", gui, 0.5f, -30, 14, 20, 30);
			mgs.bgRightGuiTex = Gui("TooltipRight", gui, 0.5f, -30, 14, 20, 30);
			string[] touch = { "LeftTouchClickButton", "RightTouchClickButton", "LeftTouchClickButton2", "RightTouchClickButton2", "LeftTouchClickButton3", "RightTouchClickButton3" };
			// the small buttons are placed by MainGameScript beside the object; the side ones and those on the tooltip bar stand still
			float[] x = { -10, -10, 0.05f, 0.95f, 0.12f, 0.88f }, y = { -10, -10, 0.5f, 0.5f, 0.97f, 0.97f };
			// Each of the six buttons takes its position from x[i] and y[i] by index, so the three
			// arrays must stay in the same order and length. All six are 80×80 at depth 30.
			GameObject[] t = touch.Select((n, i) => Gui(n, gui, x[i], y[i], 30, 80, 80)).ToArray();
			foreach (GameObject b in t) b.AddComponent<GUI_Button_Feedback>().normalTexture = blank;
			// Only the first pair starts active. The pairs at the screen sides (indexes 2–3) and
			// at the tooltip bar (indexes 4–5) start hidden.
			for (int i = 2; i < 6; i++) t[i].SetActive(false);
			mgs.LeftTouchClickButton = t[0]; mgs.RightTouchClickButton = t[1]; mgs.LeftTouchClickButton2 = t[2];
			mgs.RightTouchClickButton2 = t[3]; mgs.LeftTouchClickButton3 = t[4]; mgs.RightTouchClickButton3 = t[5];
			mgs.mainTextPanel = Gui("MainTextPanel", gui, 0, -1, 3, 2048, 120);
			mgs.mainText = Text("MainText", gui, 0.5f, -1, 3.1f);
			mgs.nameText = Text("NameText", gui, 0.1f, 0.12f, 3.2f);
			mgs.namePanel = Gui("NamePanel", gui, 0.1f, 0.12f, 3.1f, 150, 30);
			// The fade plane covers the full 1024×768 at depth 50, with its texture switched off
			// until a fade shows it.
			mgs.sceneFadePlane = Gui("SceneFadePlane", gui, 0.5f, 0.5f, 50, 1024, 768);
			mgs.sceneFadePlane.GetComponent<GUITexture>().enabled = false;
			mgs.sceneFadePlane.AddComponent<SceneFadeScript>();
			Clips(mgs.sceneFadePlane, "FadeOut", "FadeIn");
			mgs.sceneFadePlane.animation.playAutomatically = false;
			// Clips made FadeOut, the first name, a looping clip, so both clips are set here to
			// play once, each lasting 0.3 s.
			foreach (string n in new[] { "FadeOut", "FadeIn" }) { mgs.sceneFadePlane.animation[n].wrapMode = WrapMode.Once; mgs.sceneFadePlane.animation[n].clip.length = 0.3f; }
			mgs.interfacePanel = Obj("InterfacePanel", gui, 0, 0, 0);
			mgs.interfaceSidePlanes = Obj("InterfaceSidePlanes", gui, 0, 0, 0);
			mgs.GuiCursorMouse = Gui("GuiCursorMouse", gui, -10, -10, 40, 32, 32);
			mgs.GuiCursorTouch = Gui("GuiCursorTouch", gui, -10, -10, 40, 32, 32);
			mgs.GuiCursorMouse.layer = mgs.GuiCursorTouch.layer = 2;
			mgs.blackCam = Obj("BlackCam", gui, 0, 0, -10);
			mgs.scrollPanel = Obj("ScrollPanel", gui, 0, 0, 0);
			mgs.audioSource = Obj("SoundObject", gui, 0, 0, 0).AddComponent<AudioSource>();
			// The pause and play buttons share one spot and differ only in the play flag. Both
			// start inactive.
			mgs.pauseButton = Button<PauseButton>("PauseButton", gui, 0.95f, 0.95f, 30, 40, 40).gameObject;
			PauseButton play = Button<PauseButton>("PlayButton", gui, 0.95f, 0.95f, 30, 40, 40);
			play.play = true;
			mgs.playButton = play.gameObject;
			mgs.pauseButton.SetActive(false); mgs.playButton.SetActive(false);

			GameObject dlg = Gui("DlgPanel", gui, 0, 0, 1, 1024, 96);
			// The centred inset that Gui gave is replaced by one anchored at the object's
			// position, 1024×96.
			dlg.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 1024, 96);
			// Text puts objects on layer 2; the option prefab moves back to layer 0. Show lists
			// every active DialogOption under "dialog".
			GameObject option = Prefab(() => { GameObject o = Text("Option", null, 0, 0, 0); o.layer = 0; o.AddComponent<DialogOption>(); return o; });
			DialogSystem dialogs = Obj("DialogSystem", gui, 0, 0, 0).AddComponent<DialogSystem>();
			dialogs.optionPrefab = option;
			mgs.dialogSystem = dialogs.gameObject;

			// The one back-key handler sits on the GUI object. The inventory, the diary and the
			// in-game resume button all use it, and BuildInGameMenu fetches it with GetComponent.
			AndroidBackButton2 backKey = gui.AddComponent<AndroidBackButton2>();
			BuildInventory(mgs, backKey);

			// The diary is parked at x 12000 with the other hidden panels. Show lists a panel only
			// while its x is below 1000.
			GameObject diary = Gui("PanelDiary", null, 12000, 0, 300, 10, 10);
			diary.AddComponent<NoDestroy>();
			MenuDiaryPanel diaryPanel = diary.AddComponent<MenuDiaryPanel>();
			diaryPanel.pageText = Text("DiaryPage", diary, 0.5f, 0.6f, 1);
			diaryPanel.pageNumber = Text("DiaryPageNumber", diary, 0.5f, 0.2f, 1);
			Button<MenuButton>("BtnCloseDiary", diary, 0.9f, 0.1f, 5, 140).backKey = backKey;
			mgs.Diary = diary;

			GameObject video = Gui("Video", gui, 0.5f, 0.5f, 2, 10, 10);
			video.AddComponent<MMT.MobileMovieTexture>();
			video.AddComponent<TestMobileTexture>();
			GameObject pauseMenu = Obj("PauseMenu", gui, 0, 0, 0);
			Button<VideoContinueButton>("BtnContinueVideo", pauseMenu, 0.5f, 0.5f, 60);
			pauseMenu.SetActive(false);
			mgs.videoPauseMenu = pauseMenu;
			VideoSubtitles subtitles = Obj("Subtitles", gui, 0, 0, 0).AddComponent<VideoSubtitles>();
			subtitles.textSubtitle = Text("SubtitleText", gui, 0.5f, 0.1f, 61);
			subtitles.nameSubtitle = Text("SubtitleName", gui, 0.5f, 0.15f, 61);
			// The eight shadow texts sit at depth 60, behind the subtitle and name texts at 61, at
			// the same screen points.
			subtitles.textShadowLeftU = Text("SubtitleShadow1", gui, 0.5f, 0.1f, 60); subtitles.textShadowLeftO = Text("SubtitleShadow2", gui, 0.5f, 0.1f, 60);
			subtitles.textShadowRightU = Text("SubtitleShadow3", gui, 0.5f, 0.1f, 60); subtitles.textShadowRightO = Text("SubtitleShadow4", gui, 0.5f, 0.1f, 60);
			subtitles.nameShadowLeftU = Text("SubtitleShadow5", gui, 0.5f, 0.15f, 60); subtitles.nameShadowLeftO = Text("SubtitleShadow6", gui, 0.5f, 0.15f, 60);
			subtitles.nameShadowRightU = Text("SubtitleShadow7", gui, 0.5f, 0.15f, 60); subtitles.nameShadowRightO = Text("SubtitleShadow8", gui, 0.5f, 0.15f, 60);

			AAAUpsightManager upsight = Obj("UpsightManager", gui, 0, 0, 0).AddComponent<AAAUpsightManager>();
			upsight.requestList = new[] { new AAAUpsightManager.UpsightContent { requestLocation = "room2", contentName = "hall_promo" } };
			upsight.iosAppToken = "token"; upsight.iosAppSecret = "secret";

			// This runs last because the in-game menu reads the AndroidBackButton2 added to gui
			// above.
			BuildInGameMenu(mgs, gui);
		}

		static void BuildInventory(MainGameScript mgs, AndroidBackButton2 backKey)
		{
			GameObject panel = Obj("PanelInventory", null, 0, -1, 1);
			panel.AddComponent<NoDestroy>();
			Inventory inv = panel.AddComponent<Inventory>();
			Interpreter interpreter = panel.AddComponent<Interpreter>();
			panel.AddComponent<MoveObj>();
			GameObject gui = Obj("InventoryGUI", null, 0, 0, 0);
			gui.AddComponent<NoDestroy>();
			interpreter.goText = Text("MeasureText", gui, -10, -10, 0);
			interpreter.blendText = Text("BlendText", gui, 0.5f, 0.5f, 55);
			// The inventory slot prefab is 90×90 and the icon prefab is 76×76, the same sizes as
			// the add-feedback background and icon below.
			inv.preSlotInv = Prefab(() => Gui("preSlot", null, 0, 0, 0, 90, 90));
			inv.preIconInv = Prefab(() => { GameObject icon = Gui("preIcon", null, 0, 0, 0, 76, 76); icon.AddComponent<ShowInvButton_Functions>(); return icon; });
			inv.iconAddBG = Gui("IconAddBG", gui, 0.9f, 0.2f, 20, 90, 90);
			inv.iconAddIcon = Gui("IconAddIcon", gui, 0.9f, 0.2f, 21, 76, 76);
			inv.iconOnMouse = Gui("IconOnMouse", gui, 0, 0, 4, 76, 76);
			inv.iconOnMouse.layer = 2;
			// Both buttons start far below the screen at y = -10.
			inv.ShowInvButton = Gui("ShowInvButton", gui, 0.05f, -10, 5, 60, 60);
			inv.HideInvButton = Gui("HideInvButton", gui, 0.05f, -10, 5, 60, 60);
			inv.iconEmpty = inv.diaryFeedbackIcon = inv.helpFeedbackIcon = blank;
			inv.KombiWithPlayerObj = new string[0];
			inv.invPanel = Obj("InvPanel", gui, 0, 0, 1);
			inv.btnLoupe = Button<LoupeButton>("BtnLoupe", gui, 0.03f, 0.06f, 5, 50, 50).gameObject;
			MenuButton menu = Button<MenuButton>("BtnMenu", gui, 0.97f, 0.06f, 5, 50, 50);
			menu.backKey = backKey;
			inv.btnMenu = menu.gameObject;
			inv.btnDiary = Button<DiaryButton>("BtnDiary", gui, 0.91f, 0.06f, 5, 50, 50).gameObject;
			inv.btnPlayers = new GameObject[0]; inv.btnPlayersSide = new GameObject[0];
			GUI_ScrollButton_Functions[] arrows =
			{
				Button<GUI_ScrollButton_Functions>("BtnScrollLeft", panel, 0, 0, 2, 40, 80), Button<GUI_ScrollButton_Functions>("BtnScrollLeftTwo", panel, 0, 0, 2, 40, 80),
				Button<GUI_ScrollButton_Functions>("BtnScrollRight", panel, 0, 0, 2, 40, 80), Button<GUI_ScrollButton_Functions>("BtnScrollRightTwo", panel, 0, 0, 2, 40, 80),
			};
			// The two left arrows get insets measured from their position (100 and 60 px in)
			// instead of the centred inset, while the right arrows keep the centred one.
			arrows[0].GetComponent<GUITexture>().pixelInset = new Rect(100, 5, 40, 80);
			arrows[1].GetComponent<GUITexture>().pixelInset = new Rect(60, 5, 40, 80);
			// Indexes 0 and 1 are the left arrows and scroll backwards. Indexes 1 and 3, the "Two"
			// buttons, get the page flag.
			arrows[0].direction = arrows[1].direction = -1;
			arrows[1].page = arrows[3].page = true;
			inv.btnScrollLeft = arrows[0].gameObject; inv.btnScrollLeftTwo = arrows[1].gameObject;
			inv.btnScrollRight = arrows[2].gameObject; inv.btnScrollRightTwo = arrows[3].gameObject;
			// Eight loupe markers are parked at x 1.5, right of the screen, on layer 2, each
			// cycling three blank frames. Show counts those that are on screen.
			inv.loupes = Enumerable.Range(0, 8).Select(i =>
			{
				GameObject l = Gui("Loupe" + i, gui, 1.5f, 0, 3, 40, 40);
				l.layer = 2;
				l.AddComponent<GUI_Texture_Animation>().textures = new[] { blank, blank, blank };
				return l;
			}).ToArray();
			inv.sidePanel = Obj("SidePanel", gui, 0, 0, 0);
			inv.sidePanelCenter = Obj("SidePanelCenter", gui, 0, 0, 0);
			// the wide screen's side layout: the bar's buttons stand in the black side bars
			foreach (GameObject side in new[] { inv.sidePanel, inv.sidePanelCenter })
			{
				Button<LoupeButton>("SideBtnLoupe", side, 0.06f, 0.85f, 5, 50, 50);
				Button<MenuButton>("SideBtnMenu", side, 0.94f, 0.85f, 5, 50, 50).backKey = backKey;
				Button<DiaryButton>("SideBtnDiary", side, 0.94f, 0.72f, 5, 50, 50);
			}
			inv.scrollSound = inv.scrollPageSound = inv.addSound = click;
		}

		// The in-game menu that Escape opens: the save slots, back to the main menu, quit.
		static void BuildInGameMenu(MainGameScript mgs, GameObject gui)
		{
			// A shared full-screen backdrop at depth 200 on layer 2, inactive at first. Every
			// requester button below gets it as plane, and the requester texts and buttons sit in
			// front of it at depth 251.
			GameObject plane = Gui("RequestPlane", gui, 0.5f, 0.5f, 200, 1024, 768);
			plane.layer = 2;
			plane.SetActive(false);
			GameObject panel = SavePanel("PanelInGameLoadSave", mgs, plane, true);
			GameObject savingMessage = Text("SavingMessage", gui, 0.5f, 0.5f, 260, "Speichern...");
			savingMessage.SetActive(false);
			// The saving message reaches the confirm button by the child names SavePanel gives
			// ("SaveRequest", then "BtnSaveYes"). If either name changes there, Find returns null
			// and this line throws.
			panel.transform.Find("SaveRequest").Find("BtnSaveYes").GetComponent<RequestSaveButton>().savingMessage = savingMessage;

			GameObject chooseSlot = Text("ChooseSlotMessage", panel, 0.5f, 0.95f, 5, "Wähle einen Speicherplatz");
			chooseSlot.SetActive(false);
			GameObject menuRequester = Obj("MenuRequester", gui, 0, 0, 0);
			Text("MenuRequesterText", menuRequester, 0.5f, 0.6f, 251, "Vor dem Hauptmenü speichern?");
			// Leaving for the main menu asks first. BtnMenuSave also gets chooseSlot as the
			// message to show when the player picks a save slot.
			RequestSaveOnQuit saveFirst = Button<RequestSaveOnQuit>("BtnMenuSave", menuRequester, 0.4f, 0.5f, 251, 140);
			saveFirst.requester = menuRequester; saveFirst.plane = plane; saveFirst.saveLocationRequester = chooseSlot;
			RequestNoSaveOnQuit noSave = Button<RequestNoSaveOnQuit>("BtnMenuNoSave", menuRequester, 0.6f, 0.5f, 251, 140);
			noSave.requester = menuRequester; noSave.plane = plane;
			RequestBackButton stayInGame = Button<RequestBackButton>("BtnMenuCancel", menuRequester, 0.5f, 0.4f, 251, 140);
			stayInGame.requester = menuRequester; stayInGame.plane = plane;
			menuRequester.SetActive(false);
			RequesterButton toMenu = Button<RequesterButton>("BtnToMainMenu", panel, 0.3f, 0.1f, 5, 180);
			toMenu.requester = menuRequester; toMenu.plane = plane;

			GameObject quitRequester = Obj("QuitRequester", gui, 0, 0, 0);
			Text("QuitRequesterText", quitRequester, 0.5f, 0.6f, 251, "Spiel beenden?");
			RequestQuitAppButton quit = Button<RequestQuitAppButton>("BtnQuitYes", quitRequester, 0.4f, 0.5f, 251, 140);
			quit.requester = quitRequester; quit.plane = plane;
			RequestBackButton stay = Button<RequestBackButton>("BtnQuitNo", quitRequester, 0.6f, 0.5f, 251, 140);
			stay.requester = quitRequester; stay.plane = plane;
			quitRequester.SetActive(false);
			RequesterButton toQuit = Button<RequesterButton>("BtnQuitGame", panel, 0.7f, 0.1f, 5, 180);
			toQuit.requester = quitRequester; toQuit.plane = plane;
			Button<MenuButton>("BtnResume", panel, 0.5f, 0.1f, 5, 140).backKey = gui.GetComponent<AndroidBackButton2>();
			// The in-game options are built with gui as parent, so their requesters live under the
			// kept GUI object. No back button is passed.
			Button<OptionsButton>("BtnInGameOptions", panel, 0.9f, 0.1f, 5, 140).options = BuildOptions("PanelOptionsGUI", true, plane, gui, null);

			// A second options panel named PanelOptions is parked at x 20000, marked in-game, with
			// loadProperties off.
			GameObject options = Obj("PanelOptions", null, 20000, 0, 300);
			options.AddComponent<NoDestroy>();
			MenuOptionsPanel p = options.AddComponent<MenuOptionsPanel>();
			p.inGame = true; p.loadProperties = false;
		}

		// A save/load panel (MenuLoadSavePanel) with its slot prefabs, arrows and the save/delete confirmation.
		static GameObject SavePanel(string name, MainGameScript mgs, GameObject plane, bool inGame)
		{
			// Only the in-game panel carries NoDestroy; the main menu's panel belongs to its
			// level. Both are parked at x 12000.
			GameObject panel = Obj(name, null, 12000, 0, 300);
			if (inGame) panel.AddComponent<NoDestroy>();
			MenuLoadSavePanel p = panel.AddComponent<MenuLoadSavePanel>();
			p.slotScrollPanel = Obj("SlotScrollPanel", panel, 0, 0, 0);
			p.btn_scroll_up = Button<GUI_Scroll_Load_Button>("BtnSlotsUp", panel, 0.9f, 0.7f, 5, 50, 50).gameObject;
			GUI_Scroll_Load_Button down = Button<GUI_Scroll_Load_Button>("BtnSlotsDown", panel, 0.9f, 0.3f, 5, 50, 50);
			down.direction = -1;
			p.btn_scroll_down = down.gameObject;

			GameObject request = Obj("SaveRequest", panel, 0, 0, 0);
			SaveRequest sr = request.AddComponent<SaveRequest>();
			sr.MGS = mgs; sr.plane = plane;
			// The same confirmation object serves saving in game and deleting in the main menu;
			// only its text differs.
			Text("SaveRequestText", request, 0.5f, 0.6f, 251, inGame ? "Hier speichern?" : "Spielstand löschen?");
			RequestSaveButton yes = Button<RequestSaveButton>("BtnSaveYes", request, 0.4f, 0.5f, 251, 140);
			yes.requester = request;
			RequestDeleteButton delete = Button<RequestDeleteButton>("BtnDeleteYes", request, 0.4f, 0.5f, 251, 140);
			delete.requester = request;
			RequestCancelButton cancel = Button<RequestCancelButton>("BtnCancel", request, 0.6f, 0.5f, 251, 140);
			cancel.requester = request;
			// The save and delete confirm buttons share one spot, and SaveRequest holds both.
			sr.saveButton = yes.gameObject; sr.deleteButton = delete.gameObject;
			request.SetActive(false);

			// The slot prefab's delete and save buttons point at the scene's request object and
			// plane, which are not part of the prefab.
			p.saveSlotPrefab = Prefab(() =>
			{
				GameObject slot = Gui("SaveSlot", null, 0, 0, 0, 420, 60);
				Clips(slot, "SaveSlotNormal", "SaveSlotShake");
				SaveSlotFunctions f = slot.AddComponent<SaveSlotFunctions>();
				Text("Text", slot, -0.15f, 0.02f, 1); Text("Text2", slot, -0.15f, -0.01f, 1);
				Gui("Picturee", slot, -0.17f, 0, 1, 50, 50);
				SlotDeleteButton del = Button<SlotDeleteButton>("BtnSlotDelete", slot, 0.22f, 0, 2, 40, 40);
				del.requester = request; del.plane = plane;
				f.deleteButton = del.gameObject;
				f.loadButton = Button<SlotLoadButton>("BtnSlotLoad", slot, 0.12f, 0, 1, 80, 40).gameObject;
				f.saveButton = Button<SlotSaveButton>("BtnSlotSave", slot, 0.12f, 0, 1, 80, 40).gameObject;
				f.saveButton.GetComponent<SlotSaveButton>().requester = request;
				(inGame ? f.loadButton : f.saveButton).SetActive(false);
				return slot;
			});
			p.newSaveGameSlotPrefab = Prefab(() =>
			{
				GameObject slot = Button<SlotSaveButton>("NewSaveSlot", null, 0, 0, 0, 420, 60).gameObject;
				slot.GetComponent<SlotSaveButton>().requester = request;
				Text("NewSaveSlotText", slot, -0.1f, 0.01f, 1, "Neuer Spielstand");
				// The "new save" slot is active only in the in-game panel.
				slot.SetActive(inGame);
				return slot;
			});
			return panel;
		}

		// ---- level "MainMenu" ----

		static void BuildMainMenu()
		{
			// This needs the Game level's "Main" object to exist already. If it does not, Find
			// returns null and GetComponent throws.
			MainGameScript mgs = GameObject.Find("Main").GetComponent<MainGameScript>();
			Camera cam = Camera2D("Cam2D");
			SceneInfos infos = Obj("SceneInfos", null, 0, 0, 0).AddComponent<SceneInfos>();
			infos.Cam2D = cam; infos.isCloseUp = true; infos.noInventar = true;
			GameObject plane = Gui("MenuPlane", null, 0.5f, 0.5f, 200, 1024, 768);
			plane.layer = 2;
			plane.SetActive(false);

			GameObject buttons = Obj("Buttons", null, 0, 0, 0);
			// The back button is not under "Buttons", so hiding the button column leaves it shown.
			// It starts inactive at depth 220, in front of the backdrop at 200.
			GUI_M_BackButton back = Button<GUI_M_BackButton>("BtnBack", null, 0.1f, 0.06f, 220);
			back.buttons = buttons;
			back.gameObject.SetActive(false);
			Button<StartButton>("BtnStart", buttons, 0.5f, 0.8f);
			Button<GUI_M_AutoSaveButton>("BtnContinue", buttons, 0.5f, 0.72f);
			GUI_M_LoadButton load = Button<GUI_M_LoadButton>("BtnLoad", buttons, 0.5f, 0.64f);
			load.buttons = buttons; load.backButton = back.gameObject;
			GUI_M_OptionsButton options = Button<GUI_M_OptionsButton>("BtnOptions", buttons, 0.5f, 0.56f);
			options.buttons = buttons; options.backButton = back.gameObject;
			GUI_M_CinemaButton cinema = Button<GUI_M_CinemaButton>("BtnCinema", buttons, 0.5f, 0.48f);
			cinema.buttons = buttons; cinema.backButton = back.gameObject;
			cinema.gameObject.AddComponent<GUI_ScaleAndPosition_Advanced>();
			GUI_M_CreditsButton credits = Button<GUI_M_CreditsButton>("BtnCredits", buttons, 0.5f, 0.40f);
			credits.buttons = buttons; credits.backButton = back.gameObject;
			GUI_M_QuitButton quit = Button<GUI_M_QuitButton>("BtnQuit", buttons, 0.5f, 0.32f);
			quit.buttons = buttons; quit.backButton = back.gameObject;
			Button<FacebookButton>("BtnFacebook", buttons, 0.1f, 0.2f, 10, 60, 60).url = "https://www.facebook.com/example_game";
			Button<TwitterButton>("BtnTwitter", buttons, 0.18f, 0.2f, 10, 60, 60);
			// The portal button is named by the screenplay row whose column 1 is "portal". With no
			// such row, Row returns -1 and the name is "-1". Find maps a screenplay name to such
			// row-named objects.
			Button<PortalButton>(Row("portal").ToString(), buttons, 0.5f, 0.24f);
			DownloadSP update = Button<DownloadSP>("BtnUpdateScreenplay", buttons, 0.9f, 0.9f, 10, 60, 60);
			update.url = Server + "screenplayUpdate.txt"; update.fileName = "screenplayUpdate"; update.updateScreenplay = true;

			GameObject loadPanel = SavePanel("PanelMLoadSave", mgs, plane, false);
			foreach (bool upload in new[] { true, false })
			{
				// The loop runs once per direction: upload at x 0.82 and download at 0.9. Each
				// direction gets its own confirmation, its own back button and its own error
				// message object.
				GUI_M_iCloud button = Button<GUI_M_iCloud>(upload ? "BtnICloudUpload" : "BtnICloudDownload", loadPanel, upload ? 0.82f : 0.9f, 0.1f, 5, 60, 60);
				button.upload = upload; button.plane = plane;
				button.menu = loadPanel.GetComponent<MenuLoadSavePanel>();
				button.requester = Obj(upload ? "ICloudUploadRequester" : "ICloudDownloadRequester", null, 0, 0, 0);
				Text("ICloudText", button.requester, 0.5f, 0.6f, 251, upload ? "Spielstände in iCloud sichern?" : "Spielstände aus iCloud laden?");
				if (upload) { RequestiCloudUploadButton ok = Button<RequestiCloudUploadButton>("BtnICloudUploadYes", button.requester, 0.4f, 0.5f, 251, 140); ok.uploadButton = button; ok.requester = button.requester; ok.plane = plane; }
				else { RequestiCloudDownloadButton ok = Button<RequestiCloudDownloadButton>("BtnICloudDownloadYes", button.requester, 0.4f, 0.5f, 251, 140); ok.downloadButton = button; ok.requester = button.requester; ok.plane = plane; }
				RequestBackButton no = Button<RequestBackButton>(upload ? "BtnICloudUploadNo" : "BtnICloudDownloadNo", button.requester, 0.6f, 0.5f, 251, 140);
				no.requester = button.requester; no.plane = plane;
				button.requester.SetActive(false);
				button.errorRequester = ErrorRequester(upload ? "ICloudUploadErrorRequester" : "ICloudDownloadErrorRequester", plane);
			}

			GameObject cinemaPanel = Obj("PanelCinema", null, 12000, 0, 300);
			CinemaPanel cp = cinemaPanel.AddComponent<CinemaPanel>();
			cp.cam2D = cam.gameObject;
			// Like the portal button, the intro video button is named by the row of "cinemaIntro".
			GUI_M_VideoButton video = Button<GUI_M_VideoButton>(Row("cinemaIntro").ToString(), cinemaPanel, 0.5f, 0.6f, 5);
			video.videoName = "intro";

			GameObject creditsPanel = Obj("PanelCredits", null, 12000, 0, 300);
			CreditsPanel crp = creditsPanel.AddComponent<CreditsPanel>();
			crp.backButton = back.gameObject;
			crp.plane = Text("CreditsText", creditsPanel, 0.5f, 0.5f, 5, "Geheimakte Tunguska");
			Clips(crp.plane, "CreditsAnimation");
			crp.plane.animation.playAutomatically = false;
			// Clips made the single credits clip loop, so here it is set to play once, lasting 5
			// s.
			crp.plane.animation["CreditsAnimation"].wrapMode = WrapMode.Once;
			crp.plane.animation["CreditsAnimation"].clip.length = 5;

			// Parent null puts the main menu's option requesters at the scene root. The back
			// button is handed the download requester and the backdrop.
			BuildOptions("PanelMOptions", false, plane, null, back);

			// LoadMainMenu gets the column of buttons, the back button and the cinema panel and
			// button, plus the intro video button as its only array entry.
			LoadMainMenu menu = Obj("LoadMainMenu", null, 0, 0, 0).AddComponent<LoadMainMenu>();
			menu.ButtonsArray = new[] { video.gameObject };
			menu.buttons = buttons; menu.backButton = back.gameObject; menu.cinemaPanel = cinemaPanel; menu.cinemaButton = cinema.gameObject;
			Obj("MenuUpsight", null, 0, 0, 0).AddComponent<RequestUpsightContent>().requestLocationName = "menu";
			BlackSidePlanes bars = Obj("BlackSidePlanes", null, 0, 0, 0).AddComponent<BlackSidePlanes>();
			// The side bars stand at x -8 and +8, outside the 2D camera's centre region.
			bars.left = Obj("PlaneLeft", null, -8, 0, 1);
			bars.right = Obj("PlaneRight", null, 8, 0, 1);
		}

		static GameObject ErrorRequester(string name, GameObject plane, GameObject parent = null)
		{
			// With the default null parent, the error object sits at the scene root. It starts
			// inactive and its OK button closes it and the backdrop.
			GameObject error = Obj(name, parent, 0, 0, 0);
			Text(name + "Text", error, 0.5f, 0.6f, 251, "Keine Internetverbindung.");
			RequestBackButton ok = Button<RequestBackButton>(name + "Ok", error, 0.5f, 0.5f, 251, 140);
			ok.requester = error; ok.plane = plane;
			error.SetActive(false);
			return error;
		}

		// The options panel: the main menu's (PanelMOptions) or the in-game menu's (PanelOptionsGUI, kept through the game with its requesters under parent).
		static MenuOptionsPanel BuildOptions(string name, bool inGame, GameObject plane, GameObject parent, GUI_M_BackButton back)
		{
			// Like the save panels, the options panel is parked far right (x 20000), so Show's x <
			// 1000 test does not list it until it is moved.
			GameObject panel = Obj(name, null, 20000, 0, 300);
			if (inGame) panel.AddComponent<NoDestroy>();
			MenuOptionsPanel p = panel.AddComponent<MenuOptionsPanel>();
			p.inGame = p.inGameGUI = inGame;
			string[] bars = { "MusicBar", "SoundBar" };
			for (int b = 0; b < 2; b++)
			{
				// Bar 0 is music at y 0.8 and bar 1 is sound at y 0.7.
				GameObject bar = Obj(bars[b], panel, 0.5f, 0.8f - b * 0.1f, 1);
				GUI_Bar gb = bar.AddComponent<GUI_Bar>();
				gb.optionIndex = b;
				// Five step markers, 0.05 apart, make up each bar's fill.
				gb.visualization = Enumerable.Range(0, 5).Select(i => Gui(bars[b] + "Step" + i, bar, 0.05f * i, 0, 0, 20, 20)).ToArray();
				for (int k = 0; k < 2; k++)
				{
					// The minus and plus buttons stand at x -4 and +4 at world height 3 (music)
					// and 2.2 (sound). Their index is b*2+k: music minus 0, music plus 1, sound
					// minus 2, sound plus 3.
					GameObject button = PlaneButton(bars[b] + (k == 0 ? "Minus" : "Plus"), panel, k == 0 ? -4 : 4, 3 - 0.8f * b);
					GUI_M_BarButton bb = button.AddComponent<GUI_M_BarButton>();
					bb.optionIndex = b * 2 + k; bb.mask = bar;
				}
			}
			string[] boxes = { "CheckShadow", "CheckSleep", "CheckAntialiasing", "CheckSubtitles" };
			GameObject[] checks = boxes.Select((n, i) =>
			{
				// The four checkboxes step down 0.07 from y 0.55 (0.55, 0.48, 0.41, 0.34), each
				// using its array index as its option index.
				GUI_CheckBoxButton c = Button<GUI_CheckBoxButton>(n, panel, 0.3f, 0.55f - 0.07f * i, 2, 40, 40);
				c.optionIndex = i; c.checkedTexture = blank; c.uncheckedTexture = blank;
				return c.gameObject;
			}).ToArray();
			// The bars are fetched by the names in `bars`, so those names and these lookups have
			// to stay in step.
			p.musicBar = panel.transform.Find("MusicBar").gameObject; p.soundBar = panel.transform.Find("SoundBar").gameObject;
			p.shadow = checks[0]; p.activateSleep = checks[1]; p.antialiasing = checks[2]; p.subtitles = checks[3];

			GUI_LocaDownloadButton download = PlaneButton("BtnLanguageDownload", panel, 6, -1).AddComponent<GUI_LocaDownloadButton>();
			download.serverPath = Server;
			download.plane = plane;
			download.textPanel = Text("DownloadText", panel, 0.5f, 0.4f, 250).GetComponent<GUIText>();
			download.progressPanel = Text("DownloadProgress", panel, 0.5f, 0.35f, 250).GetComponent<GUIText>();
			download.requester = Obj("DownloadRequester", parent, 0, 0, 0);
			Text("DownloadRequesterText", download.requester, 0.5f, 0.6f, 251, "Sprachpaket herunterladen?");
			RequestDownloadButton yes = Button<RequestDownloadButton>("BtnDownloadYes", download.requester, 0.4f, 0.5f, 251, 140);
			yes.downloadButton = download; yes.requester = download.requester; yes.plane = plane;
			RequestBackButton no = Button<RequestBackButton>("BtnDownloadNo", download.requester, 0.6f, 0.5f, 251, 140);
			no.requester = download.requester; no.plane = plane;
			download.requester.SetActive(false);
			download.errorRequester = ErrorRequester("DownloadErrorRequester", plane, parent);
			// The download button starts inactive, while its requester and error objects are wired
			// up anyway.
			download.gameObject.SetActive(false);
			if (back != null) { back.requester = download.requester; back.blackPlane = plane; }

			for (int s = 0; s < 2; s++)
			{
				// s = 0 builds the speech button at y -1 and s = 1 the text button at y -2. Only
				// speech may be set to no language, and only it is linked to the download button.
				GUI_LocaTestButton language = PlaneButton(s == 0 ? "BtnSpeechLanguage" : "BtnTextLanguage", panel, 4, -1 - s).AddComponent<GUI_LocaTestButton>();
				language.speech = s == 0;
				language.speechLanguages = 6; language.textLanguages = 7; language.noLanguagePossible = s == 0;
				language.visualization = Obj(s == 0 ? "SpeechFlag" : "TextFlag", panel, 2, -1 - s, 1);
				language.visualization.AddComponent<MeshRenderer>();
				// Seven flags and seven "not ready" flags, one per language index, each its own
				// texture.
				language.languageTexture = Enumerable.Range(0, 7).Select(i => new Texture2D(4, 4) { name = "flag" + i }).ToArray();
				language.languageNotReadyTexture = Enumerable.Range(0, 7).Select(i => new Texture2D(4, 4) { name = "flagNotReady" + i }).ToArray();
				language.noLanguageTexture = new Texture2D(4, 4) { name = "noLanguage" };
				if (s == 0) language.downloadButton = download;
				if (s == 0) p.speechButton = language.gameObject; else p.textButton = language.gameObject;
			}
			p.noLanguageInformation = Obj("NoLanguageInformation", parent, 0, 0, 0);
			Text("NoLanguageText", p.noLanguageInformation, 0.5f, 0.6f, 251, "Die Sprachausgabe lässt sich in den Optionen wählen.");
			RequestBackButton ok = Button<RequestBackButton>("BtnNoLanguageOk", p.noLanguageInformation, 0.5f, 0.5f, 251, 140);
			ok.requester = p.noLanguageInformation; ok.plane = plane;
			p.noLanguageInformation.SetActive(false);
			p.plane = plane;
			return p;
		}

		// A button that is a plane with a collider (seen by the menu's Cam2D), not a GUITexture.
		static GameObject PlaneButton(string name, GameObject parent, float x, float y)
		{
			GameObject go = Obj(name, parent, x, y, 0);
			// Scale 1×0.6 on a unit box collider gives a clickable area of 1 by 0.6 world units.
			go.transform.localScale = new Vector3(1, 0.6f, 1);
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
			go.AddComponent<MeshRenderer>();
			Plane_Button_Feedback f = go.AddComponent<Plane_Button_Feedback>();
			f.clickSound = click;
			return go;
		}

		// ---- the sample game's levels ----

		static int Row(string name)
		{
			// Linear search of column 1 of the screenplay table. The first match wins, and the
			// result is -1 if nothing matches.
			for (int i = 0; i < Data.aObj.GetLength(0); i++) if (Data.aObj[i, 1] == name) return i;
			return -1;
		}

		static Camera Camera3D()
		{
			// The 3D camera stands at x 1000, y 8, z -8, tilted 45° down. Rooms are built around x
			// 1000, away from the 2D objects near the origin, and Show subtracts 1000 from the
			// player's x.
			Camera cam = Obj("cam0", null, 1000, 8, -8).AddComponent<Camera>();
			cam.orthographic = false;
			cam.transform.rotation = Quaternion.Euler(45, 0, 0);
			return cam;
		}

		static GameObject Waypoint(string name, float x, float z, float rotation = 0)
		{
			// x is offset by the same 1000 as the room, and the rotation is in degrees about the
			// vertical axis.
			GameObject w = Obj(name, null, 1000 + x, 0, z);
			w.transform.rotation = Quaternion.Euler(0, rotation, 0);
			return w;
		}

		static void BuildRoom(bool hall)
		{
			SceneInfos infos = Obj("SceneInfos", null, 0, 0, 0).AddComponent<SceneInfos>();
			infos.Cam2D = Camera2D("Cam2D");
			infos.Cam3D = Camera3D();
			GameObject floor = Obj("WalkMesh", null, 1000, 0, 0);
			// Layer 8 is what mgs.walkMeshLayer selects. The floor is 30 units wide in the hall
			// and 16 in the first room, 10 deep.
			floor.layer = 8;
			floor.AddComponent<BoxCollider>().size = new Vector3(hall ? 30 : 16, 0.02f, 10);
			infos.walkMesh = floor.AddComponent<WalkMeshScript>();
			Obj("3D", null, 0, 0, 0);
			infos.DefaultWayPoint = Waypoint("p1", -4, -2);
			Waypoint("p2", 4, 0, 90);
			Waypoint("l1", 0, 4);
			if (!hall)
			{
				Hotspot("Door", -6.5f, 1, 2, 5);
				TexturePageAnimation drawer = Hotspot("Drawer", 5.5f, -3, 2, 1.2f).AddComponent<TexturePageAnimation>();
				drawer.frameCount = 4; drawer.framesInX = 4; drawer.framesInY = 1; drawer.startAnimation = false; drawer.loop = false;
				Hotspot("Picture", 6, 3, 2, 1.5f);
				// The Professor stands 3 units right of the room centre on the character layer 15.
				// His collider is 1×2×1, lifted 1 unit so it spans from the floor to height 2.
				GameObject professor = Obj("Professor", null, 1003, 0, 2);
				professor.layer = 15;
				Clips(professor, "idle", "talk", "talkEnd");
				SetCharacterAnimations s = professor.AddComponent<SetCharacterAnimations>();
				s.idleAnimation = "idle"; s.speakingAnimation = "talk"; s.speakEndAnimation = "talkEnd";
				s.additiveAnimationNames = new string[0]; s.sameLayerAnimationNames = new string[0]; s.speakingBones = new Transform[0]; s.loopingAnimations = new[] { "idle" };
				BoxCollider c = professor.AddComponent<BoxCollider>();
				c.center = new Vector3(0, 1, 0); c.size = new Vector3(1, 2, 1);
				professor.AddComponent<RalleliaAction>();
			}
			else
			{
				// The hall is wider than the screen: its picture is 1600 px wide, and its 3D
				// camera scrolls at 0.002 world units per pixel.
				infos.scrollableScreen = true;
				infos.sceneScreenWidth = 1600;
				infos.Cam3D.gameObject.AddComponent<ScrollCamera>().unitsPerPixel = 0.002f;
				Hotspot("Exit", -6.5f, 1, 2, 5);
				Hotspot("Safe", 6, -2, 2, 2);
				Hotspot("TV", 5.5f, 3, 2, 1.5f).AddComponent<MMT.MobileMovieTexture>();
				Hotspot("Box", -3, -3.5f, 2, 1);
				// a pillar in the foreground that covers the player only while she stands behind its foot, and a flickering lamp (three states)
				GameObject pillar = Obj("Pillar", null, 0, -1, -1);
				pillar.transform.localScale = new Vector3(1, 6, 1);
				pillar.AddComponent<MeshRenderer>().material.mainTexture = blank;
				pillar.AddComponent<HandleHideMask>().reference3DObject = Obj("PillarFoot", null, 1000, 0, 0);
				GameObject lamp = Obj("Lamp", null, -1, 3.5f, 0);
				lamp.AddComponent<MeshRenderer>();
				lamp.AddComponent<Plane_Texture_Animation>().textures = Enumerable.Range(0, 6).Select(i => new Texture2D(4, 4) { name = "lamp" + i }).ToArray();
			}
		}

		static void BuildStarMap()
		{
			SceneInfos infos = Obj("SceneInfos", null, 0, 0, 0).AddComponent<SceneInfos>();
			infos.Cam2D = Camera2D("Cam2D");
			infos.isCloseUp = true;
			GameObject closeUp = Obj("CloseUp", null, 0, 0, 0);
			closeUp.AddComponent<MG_Sirius>();
			closeUp.AddComponent<MG_Coin>();
			// The three stars step right by 2.5 and down by 1: (-6, 3), (-3.5, 2), (-1, 1).
			for (int i = 0; i < 3; i++) Hotspot("Star" + i, -6 + 2.5f * i, 3 - i, 1, 1).AddComponent<MG_Sirius_Button>().index = i;
			// Coins and slots both use MG_Coin_Button with indexes 0 and 1. Coins sit at y 2 and
			// slots at y -1, both at x 2 and 4.
			for (int i = 0; i < 2; i++) Hotspot("Coin" + i, 2 + 2 * i, 2, 1, 1).AddComponent<MG_Coin_Button>().index = i;
			for (int i = 0; i < 2; i++) Hotspot("Slot" + i, 2 + 2 * i, -1, 1, 1).AddComponent<MG_Coin_Button>().index = i;
			Hotspot("Back2", 0, -4, 3, 1);
		}

		static void BuildCloseUp()
		{
			SceneInfos infos = Obj("SceneInfos", null, 0, 0, 0).AddComponent<SceneInfos>();
			infos.Cam2D = Camera2D("Cam2D");
			infos.isCloseUp = true;
			Obj("CloseUp", null, 0, 0, 0).AddComponent<MG_Safe>();
			// The two dials carry indexes 0 and 1, 4 units apart.
			Hotspot("Dial0", -2, 0, 2, 2).AddComponent<MG_Safe_Button>().index = 0;
			Hotspot("Dial1", 2, 0, 2, 2).AddComponent<MG_Safe_Button>().index = 1;
			Hotspot("Back", 0, -4, 3, 1);
		}
	
		// ---- the person at the device ----

		public static void Step(int frames = 1)
		{
			// The loop stops as soon as the engine reports a quit request, so steps after a quit
			// do nothing.
			for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Step(FrameTime);
		}

		public static void Wait(float seconds)
		{
			// Seconds round up to whole frames: 0.05 s is 1.5 frames and gives 2.
			Step(Mathf.CeilToInt(seconds / FrameTime));
		}

		// An object by its name, or by its screenplay name once Loading has renamed it to its row.
		public static GameObject Find(string name)
		{
			// Only active objects with exactly this name count. Among several, the first one that
			// has a screen point wins, which picks the visible one of SideBtnMenu's two copies. If
			// none matches, the screenplay table's column 1 gives a row, and the object named by
			// that row's number is looked up.
			GameObject[] named = Engine.Objects().Where(o => o.name == name && o.activeInHierarchy).ToArray();
			GameObject go = named.FirstOrDefault(o => ScreenPoint(o) != null) ?? named.FirstOrDefault();
			if (go == null && Data.aObj != null)
				for (int i = 0; i < Data.aObj.GetLength(0) && go == null; i++)
					if (Data.aObj[i, 1] == name) go = GameObject.Find(i.ToString());
			return go;
		}

		// Where the object is on the screen: a GUI element's centre, else the centre of its collider seen by a camera that hits it.
		public static Vector3? ScreenPoint(GameObject go)
		{
			GUIElement gui = go.GetComponent<GUIElement>();
			if (gui != null)
			{
				// For a GUI element, its rect's centre must lie on the screen and pass HitTest.
				// GUIText objects skip HitTest.
				Rect r = gui.GetScreenRect();
				Vector3 p = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
				bool onScreen = p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height;
				return onScreen && (gui.HitTest(p) || go.GetComponent<GUIText>() != null) ? p : (Vector3?)null;
			}
			Collider c = go.collider;
			if (c == null) return null;
			BoxCollider box = c as BoxCollider;
			// A box collider's centre is carried into world space; any other collider uses the
			// object's position.
			Vector3 centre = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
			foreach (Camera cam in Camera.allCameras.OrderByDescending(k => k.depth))
			{
				Vector3 p = cam.WorldToScreenPoint(centre);
				// The camera is skipped if the point lies behind it (z ≤ 0) or outside its pixel
				// rect.
				if (p.z <= 0 || !cam.pixelRect.Contains(p)) continue;
				RaycastHit hit;
				bool wasEnabled = c.enabled;
				// The collider is switched on just for the raycast and then restored, so a
				// disabled collider can still be located. The ray must hit this very collider, so
				// anything nearer in front hides the object.
				c.enabled = true;
				bool hits = Physics.Raycast(cam.ScreenPointToRay(p), out hit, float.PositiveInfinity, ~0) && hit.collider == c;
				c.enabled = wasEnabled;
				if (hits) return new Vector3(p.x, p.y, 0);
			}
			return null;
		}

		static Vector3 Target(string name)
		{
			// Throws rather than returning a point when the object is missing or not on screen, so
			// a click never lands at an unintended spot.
			GameObject go = Find(name);
			if (go == null) throw new ArgumentException("nothing named " + name);
			Vector3? p = ScreenPoint(go);
			if (p == null) throw new ArgumentException(name + " is not on the screen");
			return p.Value;
		}

		public static void Click(string name, int button = 0)
		{
			// One step between moving and pressing lets the new position register first. The two
			// steps after release give the release handlers time to run.
			Input.SetMousePosition(Target(name));
			Step();
			Input.PressMouseButton(button);
			Step();
			Input.ReleaseMouseButton(button);
			Step(2);
		}

		public static void Hold(string name, float seconds)
		{
			// Unlike Click, the press comes in the same frame as the move. The button stays down
			// for Wait's whole number of frames.
			Input.SetMousePosition(Target(name));
			Input.PressMouseButton(0);
			Wait(seconds);
			Input.ReleaseMouseButton(0);
			Step(2);
		}

		public static void Touch(string name)
		{
			Vector3 p = Target(name);
			Input.Touch(p, TouchPhase.Began);
			Step();
			Input.Touch(p, TouchPhase.Ended);
			Step(2);
		}

		// A finger drag: down on FROM, moved to TO over a few frames, lifted there.
		public static void Drag(string from, string to)
		{
			// Four moves at quarter points end exactly on the target. From (100,100) to (300,100)
			// the moves go to x 150, 200, 250 and 300 before the finger lifts.
			Vector3 a = Target(from), b = Target(to);
			Input.Touch(a, TouchPhase.Began);
			Step();
			for (int i = 1; i <= 4; i++)
			{
				Input.Touch(a + (b - a) * (i / 4f), TouchPhase.Moved);
				Step();
			}
			Input.Touch(b, TouchPhase.Ended);
			Step(2);
		}

		public static void Key(string key)
		{
			Input.PressKey(key);
			Step();
			Input.ReleaseKey(key);
			Step(2);
		}

		// The developer console, typed into Unity's Inspector while the game runs: the Interpreter runs the command in its next Update.
		public static void Console(string command)
		{
			// This expects the inventory panel from the Game level. Without it, GameObject.Find
			// returns null and the next line throws.
			Interpreter interpreter = GameObject.Find("PanelInventory").GetComponent<Interpreter>();
			interpreter.konsole = command;
			interpreter.executeKonsole = true;
			Step(2);
		}

		public static bool Answer(string answer)
		{
			// The popup's answer result is taken before the two steps, so it reflects the popup as
			// it was when answered.
			bool open = RateUsPopUp.Answer(answer);
			Step(2);
			return open;
		}

		static float Round(float v)
		{
			// Rounds to one decimal and turns negative zero into zero: -0.04 rounds to -0.0, which
			// equals 0, so 0 is returned and printed as "0.0".
			v = (float)Math.Round(v, 1);
			return v == 0 ? 0 : v;
		}

		static bool OnScreen(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			GUIElement gui = go.GetComponent<GUIElement>();
			if (gui == null) return false;
			Rect r = gui.GetScreenRect();
			// Any overlap with the screen counts, unlike ScreenPoint, which needs the centre on
			// screen. A disabled GUI element never counts.
			return gui.enabled && r.x + r.width > 0 && r.x < Screen.width && r.y + r.height > 0 && r.y < Screen.height;
		}

		static string TextOf(string name)
		{
			GameObject go = GameObject.Find(name);
			// A missing, inactive or off-screen text gives "", which Show's line helper then
			// leaves out.
			return go != null && OnScreen(go) ? go.guiText.text : "";
		}

		static string Label(int row)
		{
			int id;
			string t = Data.aObj[row, 6] ?? "";
			// Column 6 holds either an index into aText or the label itself. Text that does not
			// parse, or an index past the end of aText, is returned as it stands, and null gives
			// "".
			return int.TryParse(t, out id) && id < Data.aText.Length ? Data.aText[id] : t;
		}

		// What the person sees.
		public static string Show()
		{
			StringBuilder b = new StringBuilder();
			b.AppendLine("level: " + Application.loadedLevelName);
			MainGameScript mgs = Data.MGS;
			// Until Data.MGS is set, only the level line is written.
			if (mgs == null) return b.ToString();
			// Empty values are dropped, so each key appears only while it has something to show,
			// always in this order.
			Action<string, string> line = (k, v) => { if (!string.IsNullOrEmpty(v)) b.AppendLine(k + ": " + v); };
			line("speaker", mgs.nameText.activeInHierarchy ? mgs.nameText.guiText.text : "");
			line("text", OnScreen(mgs.mainText) ? mgs.mainText.guiText.text : "");
			line("tooltip", TextOf("TooltipText"));
			line("blend", TextOf("BlendText"));
			line("subtitle", TextOf("SubtitleText"));
			MMT.MobileMovieTexture movie = GameObject.Find("Video").GetComponent<MMT.MobileMovieTexture>();
			line("video", movie.isPlaying ? movie.m_path + (movie.pause ? " (paused)" : "") : "");
			line("diary", (TextOf("DiaryPage") + " " + TextOf("DiaryPageNumber")).Trim());
			line("dialog", string.Join(" | ", Engine.Objects().Where(o => o.GetComponent<DialogOption>() != null && o.activeInHierarchy).Select(o => o.name + " " + o.guiText.text)));
			// Inventory icons are named "!" followed by their row. "!slot" is left out, and the
			// row after "!" picks the label.
			line("inventory", string.Join(", ", Engine.Objects().Where(o => o.name.StartsWith("!") && o.name != "!slot" && OnScreen(o)).Select(o => o.name + " " + Label(int.Parse(o.name.Substring(1))))));
			List<string> hotspots = new List<string>();
			foreach (GameObject o in Engine.Objects())
			{
				int row;
				// Hotspots are objects on the 2D or character layer whose name is a row number
				// within the table and whose collider is enabled. Each is listed by its screenplay
				// name and label.
				if ((o.layer == 10 || o.layer == 15) && int.TryParse(o.name, out row) && o.collider != null && o.collider.enabled && o.activeInHierarchy && row < Data.aObj.GetLength(0))
					hotspots.Add(Data.aObj[row, 1] + " (" + Label(row) + ")");
			}
			line("hotspots", string.Join(", ", hotspots));
			int loupes = Engine.Objects().Count(o => o.name.StartsWith("Loupe") && OnScreen(o));
			line("loupes", loupes > 0 ? loupes.ToString() : "");
			line("slots", string.Join(" | ", Engine.Objects().Where(o => o.GetComponent<SaveSlotFunctions>() != null && OnScreen(o))
				.Select(o => o.GetComponent<SaveSlotFunctions>().slot + ": " + o.transform.Find("Text").guiText.text + " " + o.transform.Find("Text2").guiText.text)));
			if (mgs.Player && !mgs.sceneIsCloseUp && Application.loadedLevelName != "MainMenu")
				line("player", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F1}, {1:F1}", Round(mgs.Player.transform.position.x - 1000), Round(mgs.Player.transform.position.z)));
			// Buttons are shown GUITextures off layer 2 that have a MonoBehaviour with an
			// OnMouseUp method, leaving out inventory icons.
			line("buttons", string.Join(", ", Engine.Objects().Where(o => OnScreen(o) && o.GetComponent<GUITexture>() != null && o.layer != 2
				&& o.GetComponents(typeof(MonoBehaviour)).Any(c => c.GetType().GetMethod("OnMouseUp") != null) && !o.name.StartsWith("!")).Select(o => o.name)));
			// Panels count while x < 1000, which leaves out those parked at 12000 or 20000, and
			// PanelInventory is excluded. Active requesters, information objects and SaveRequest
			// are listed with them.
			line("panels", string.Join(", ", Engine.Objects().Where(o => (o.name.StartsWith("Panel") && o.name != "PanelInventory" && o.transform.position.x < 1000 && o.GetComponent<MonoBehaviour>() != null && o.activeInHierarchy)
				|| ((o.name.EndsWith("Requester") || o.name.EndsWith("Information") || o.name == "SaveRequest") && o.activeInHierarchy)).Select(o => o.name)));
			// The option values are listed only while some options panel has been moved in below x
			// 1000.
			if (Engine.Objects().Any(o => o.GetComponent<MenuOptionsPanel>() != null && o.transform.position.x < 1000))
				line("options", string.Format("music {0}, sound {1}, shadow {2}, sleep {3}, antialiasing {4}, subtitles {5}, speech {6}, text {7}",
					Data.musicStrength, Data.soundStrength, Data.shadow, Data.activateSleep, Data.antialiasing, Data.subtitles,
					LocalizationManager.locaManager.speechLanguage, LocalizationManager.locaManager.textLanguage));
			if (RateUsPopUp.Open != null) line("popup", RateUsPopUp.Open.title + ": " + RateUsPopUp.Open.message);
			return b.ToString();
		}
	}
}
