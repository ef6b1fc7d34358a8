/*
 * Runs a small command language: command strings stored in Data.aObj are split into queued orders,
 * each tagged with the object indices that triggered it, and SetOrder carries them out one at a
 * time by matching the command name prefix. Commands that take time (text, waits, animations,
 * videos, fades, autosave) clear Data.interpreterWork and start one of the countdown fields.
 * Update ticks these down, and their action methods set the flag again, so Update calls SetOrder
 * on the rest of the queue. One orderActive flag implements if/else/endif. Player input is blocked
 * while a queue runs and released when it empties with no timer pending. The remaining methods
 * turn each command's comma-separated arguments into calls on the main game script, inventory,
 * diary, animation and audio components.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public partial class Interpreter : MonoBehaviour
{
	/// <summary>
	/// Looked up by name in Start; used by the inventory commands and by every command that must
	/// hide the inventory.
	/// </summary>
	public Inventory PanelInventory;
	/// <summary>
	/// Main game script found on the "Main" object in Start; most commands reach player, dialog,
	/// camera and UI state through it, so nothing here may run before Start.
	/// </summary>
	public MainGameScript MGS;

	/// <summary>
	/// Shared scratch reference used by SetLight, ObjView and Set; methods that need their own
	/// target declare a local of the same name instead.
	/// </summary>
	public GameObject go;
	
	public GameObject icon;
	
	/// <summary>
	/// Index, under-index and combination index parsed from the header of the order being executed;
	/// NewObj reads index and indUnder to remove the two combined objects.
	/// </summary>
	public int index;
	public int indUnder;
	public int indKombi;

	/// <summary>
	/// Pending orders as strings of the form "index#indUnder#indKombi#command", taken from the
	/// front by SetOrder.
	/// </summary>
	public Array aOrder = new Array();	
	
	/// <summary>
	/// Cleared by a false if( and by else, set again by endif; while false, SetOrder discards every
	/// command except else and endif.
	/// </summary>
	public bool orderActive = true;
	
	/// <summary>
	/// Scratch array reused by almost every command to strip ")" and spaces by splitting and
	/// re-joining; SetPanelText declares its own local instead.
	/// </summary>
	public Array help;
	
	public GameObject blackFadePlane;
	public GameObject blendText;
	public AudioSource aSource;
	public AudioClip aClip;
	public GameObject soundObject;
	
	//Timers
	public bool	works;
	
	/// <summary>
	/// Countdown fields in seconds where -1 means idle. timer1 ends an animation wait, timer2 ends
	/// speech or text display, timer3 returns a character to idle, and videoTimer and blendTimer
	/// end a video or a fade.
	/// </summary>
	public float timer1 = -1;
	public float timer3 = -1;
	public float timer2 = -1;
	public float videoTimer =-1;
	/// <summary>
	/// Unlike the other timers this one does not fire when it reaches exactly zero; it fires in the
	/// same frame it drops below zero.
	/// </summary>
	public float waitTimer = -1;
	public float blendTimer = -1;
	public GameObject goTextPanel;
	public GameObject goText;
	public Rect rect;
	public AudioSource music1;
	public AudioSource music2;
	public AudioSource atmo1;
	public AudioSource atmo2;
	public AudioSource videoSound;

	//Charakter Animationen
	public string lastAnimatedObj;
	/// <summary>
	/// Result of looking up lastAnimatedObj by name in the scene, refreshed each time a timer
	/// action returns a non-player character to idle.
	/// </summary>
	public GameObject lastAnimatedObjectInScene;
	
	/// <summary>
	/// Character whose speaking animation was last started by SetPanelText for an "s" line.
	/// </summary>
	public GameObject speakingCharacter;
	
	//Konsole
	public string konsole;
	/// <summary>
	/// Set from outside with a command text in konsole; the next Update queues that text as one
	/// order with indices 1 and clears both fields.
	/// </summary>
	public bool executeKonsole;
	/// <summary>
	/// While true, Wait, PlayAni and PlayAniToIdle do nothing; the flag is cleared only when a
	/// queue finishes.
	/// </summary>
	public bool doubleClickAnimationBlock;
	/// <summary>
	/// Set at the end of Start once all audio sources exist.
	/// </summary>
	public bool ready = false;
	
	public MenuDiaryPanel Diary;
	
	//Commands während cutscene blockiern

	public bool cutscene;
	/// <summary>
	/// True between queues, so the first order of a new queue starts a cutscene and blocks input;
	/// SetOrder clears it after the first active order and sets it again when the queue empties.
	/// </summary>
	public bool startNewCutscene = true;
	/// <summary>
	/// Set by LoadScene and not reset in this class; while true, an empty queue does not end the
	/// cutscene.
	/// </summary>
	public bool inLoadScene;
	public bool playerAnimation;
	/// <summary>
	/// Set by dialog, diary and scene loading commands so that the end of the queue does not
	/// unblock player input; cleared again when that queue ends.
	/// </summary>
	public bool orderThatBlocksInv;
	/// <summary>
	/// Remembers in Pause(true) whether speech was actually playing, so that Pause(false) resumes
	/// only speech that it paused.
	/// </summary>
	public bool speechWasActive;
	
	/// <summary>
	/// Single setter for the cutscene flag; every change is printed to the log.
	/// </summary>
	public virtual void setCutscene(bool _cutscene)
	{
		cutscene = _cutscene;
		print("cutscene: " + cutscene);
	}
	
	/// <summary>
	/// Locates the inventory, main script and diary by GameObject name, then adds six AudioSource
	/// components to the main audio object. These are speech, two music channels, two ambience
	/// channels and video audio. playOnAwake is turned off so none of them plays before a command
	/// assigns a clip.
	/// </summary>
	public virtual void Start()
	{
		PanelInventory 		= GameObject.Find( "PanelInventory" ).GetComponent(typeof(Inventory)) as Inventory;
		MGS							= GameObject.Find( "Main").GetComponent(typeof(MainGameScript)) as MainGameScript;
		
		blackFadePlane		= MGS.sceneFadePlane;
		Diary = 		GameObject.Find( "PanelDiary" ).GetComponent(typeof(MenuDiaryPanel)) as MenuDiaryPanel;

		//Sound Stuff
		soundObject		= MGS.audioSource.gameObject;
		aSource					= soundObject.AddComponent("AudioSource") as AudioSource;
		aSource.playOnAwake = false;
		
		music1					= soundObject.AddComponent("AudioSource") as AudioSource;
		music1.playOnAwake = false;
		
		music2					= soundObject.AddComponent("AudioSource") as AudioSource;
		music2.playOnAwake = false;
		
		atmo1						= soundObject.AddComponent("AudioSource") as AudioSource;
		atmo1.playOnAwake = false;

		atmo2						= soundObject.AddComponent("AudioSource") as AudioSource;
		atmo2.playOnAwake = false;

		videoSound			= soundObject.AddComponent("AudioSource") as AudioSource;
		videoSound.playOnAwake = false;
		
		ready = true;
	}
	
	public virtual void Update()
	{
		// Mirrors the shared flag into the inspector-visible field each frame.
		works = Data.interpreterWork;
										
		// The console line is appended rather than executed at once; it runs when SetOrder next
		// drains the queue.
		if( executeKonsole ) 
		{
			executeKonsole = false;
			aOrder.Push( "1#1#1#" + konsole );
			konsole = "";
		}
									
		//Timers		
		if( timer1 > 0 ) 
		{
			// Each timer counts down while positive and fires once on the first frame it is at or
			// below zero but above -1, then returns to -1. Example: timer1 = 0.5 with frames of
			// 0.2 s goes 0.3, 0.1, -0.1, and the action runs on the following frame.
			timer1 -= Time.deltaTime;
		}
		else if( timer1 > -1 )
		{
			timer1 = -1;
			TimerAction1();	
		}
		
		if( timer2 > 0 ) 
		{
			timer2 -= Time.deltaTime;
		}
		else if( timer2 > -1 )
		{
			timer2 = -1;
			TimerAction2();	
		}
		
		if( timer3 > 0 ) 
		{
			timer3 -= Time.deltaTime;
		}
		else if( timer3 > -1 )
		{
			timer3 = -1;
			TimerAction3();	
		}

		// The video countdown is frozen while the main script reports the video as paused, so the
		// clip length still matches playback.
		if (!MGS.videoIsPaused) {if( videoTimer > 0 ) 
		{
			videoTimer -= Time.deltaTime;
		}
		else if( videoTimer > -1 )
		{
			videoTimer=-1;
			VideoTimerAction();	
		}}
		
		if( waitTimer > 0 ) 
		{
			// Keeps the interpreter halted for the whole wait even if another component sets the
			// flag meanwhile.
			if( Data.interpreterWork ) Data.interpreterWork = false;
			waitTimer -= Time.deltaTime;
			if( waitTimer < 0 ) 
			{
				waitTimer = -1;
				WaitTimerAction();
			}
		}
		
		// Fade countdown started by Blend; BlendAction removes the fade and resumes the queue.
		if( blendTimer > 0 ) 
		{
			blendTimer -= Time.deltaTime;
		}
		else if( blendTimer > -1 )
		{
			blendTimer = -1;
			BlendAction();	
		}
		
		// The queue is drained every frame while the flag is true, which resumes orders after any
		// timer action has set it again.
		if( Data.interpreterWork ) SetOrder();

	}
	
	/// <summary>
	/// Runs when an animation wait ends. It resumes the queue only if no speech timer is running,
	/// and unblocks input only outside a cutscene. It returns the last animated character to idle
	/// only when timer3 is idle; a running timer3 means a later idle return is already scheduled.
	/// </summary>
	public virtual void TimerAction1()
	{
		print("TimerAction1");
		if( timer2 <= 0 ) Data.interpreterWork = true;
		if(timer2<=0 && !cutscene) MGS.BlockPlayerInput(false);

		// The player is handled through MGS.Player and its idle coroutine; other characters are
		// found by the name PlayAni stored.
		if( lastAnimatedObj == "player" && MGS.Player)
		{
			if( timer3 == -1 ) 
			{
				print("Fade ohne 3 bei Player");
				StartCoroutine(((SetCharacterAnimations)MGS.Player.gameObject.GetComponent(typeof(SetCharacterAnimations))).Idle(true));
			}
		}
		else
		{
			print("Fade bei " + lastAnimatedObj + "?");
			lastAnimatedObjectInScene = GameObject.Find(lastAnimatedObj);

			// Idle is requested only if the object has a SetCharacterAnimations component with a
			// non-empty idle animation.
			if( ((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))) && 
										!string.IsNullOrEmpty( ((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))).idleAnimation ) &&
													timer3 == -1 ) 
			{
				print("Fade bei " + lastAnimatedObj);
				((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))).Idle();
			}
		}
	}
	
	/// <summary>
	/// Runs when speech or text display time ends. It hides the autosave panel, which AfterAutoSave
	/// relies on, and then resets the panel text, which also resumes the queue. Input is unblocked
	/// only when no timer, cutscene or player animation is pending.
	/// </summary>
	public virtual void TimerAction2()
	{
		print("TimerAction2");
		if( timer1 <= 0 && timer3 <= 0 && timer2 <= 0 && !cutscene && !playerAnimation) MGS.BlockPlayerInput(false);
		MGS.autoSavePanel.SetActive(false);
		ResetPanelText();	
	}
	
	/// <summary>
	/// Runs when the idle-return timer of a numeric PlayAni mode ends and returns the last animated
	/// character to idle. Update has just set timer3 to -1, so that part of the non-player test
	/// always holds here.
	/// </summary>
	public virtual void TimerAction3()
	{
		print("TimerAction3");
		
		if( lastAnimatedObj == "player" && MGS.Player )
		{
			print("PlayerFade");
			StartCoroutine(((SetCharacterAnimations)MGS.Player.gameObject.GetComponent(typeof(SetCharacterAnimations))).Idle(true));	
		}
		else
		{
			print("Fade bei " + lastAnimatedObj + "?");
			
			lastAnimatedObjectInScene = GameObject.Find(lastAnimatedObj);
	
			if( ((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))) && 
										!string.IsNullOrEmpty( ((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))).idleAnimation ) &&
													timer3 == -1 ) 
			{
				print("Fade bei " + lastAnimatedObj);
				((SetCharacterAnimations)lastAnimatedObjectInScene.gameObject.GetComponent(typeof(SetCharacterAnimations))).Idle();
			}
		}
		
		if ( (timer1 <= 0) && (timer3 <= 0) && (timer2 <= 0) && !cutscene && !playerAnimation) {MGS.BlockPlayerInput(false);}
	}
	
	/// <summary>
	/// Ends a Blend: hides the fade plane, clears the blend caption and resumes the queue.
	/// </summary>
	public virtual void BlendAction()
	{
		((SceneFadeScript)blackFadePlane.GetComponent(typeof(SceneFadeScript))).hide();
		blendText.guiText.text = "";
		Data.interpreterWork = true;
		if( !cutscene )MGS.BlockPlayerInput(false);
	}
	
	/// <summary>
	/// Queues the script in column col of object pIndex, with pIndex as all three header indices.
	/// </summary>
	public virtual void SetAction(int pIndex, int col)
	{
		MGS.hideTouchButtons();
		
		PushOrder( pIndex, pIndex, pIndex, Data.aObj[pIndex, col] );			
	}

	/// <summary>
	/// Variant for combinations: the script comes from the combination row pIndKombi, and the
	/// header keeps all three indices so NewObj can remove both used objects.
	/// </summary>
	public virtual void SetAction(int pIndex, int pIndUnder, int pIndKombi, int col)
	{
		MGS.hideTouchButtons();
		
		PushOrder( pIndex, pIndUnder, pIndKombi, Data.aObj[pIndKombi, col] );			
	}


	/// <summary>
	/// Resets first, which sets the work flag and drains any orders still queued, then cleans the
	/// script text. It removes every carriage return and one leading double quote, splits on "#",
	/// and queues each non-empty part with the header prepended. Example: pIndex 4 and
	/// "text(12)#wait(50)" give "4#4#4#text(12)" and "4#4#4#wait(50)".
	/// </summary>
	public virtual void PushOrder(int pIndex, int pIndUnder, int pIndKombi, string s)
	{
		ResetOrder();

		help = s.Split(("\r"[0]));
		s = help.join("");
		
		if( s.Length > 0 && s.Substring(0,1) == "\"" ) s = s.Substring(1);
		
		Array temp = s.Split(("#"[0]));
		
		for(int i =  0; i < temp.length; i++)
		{
			if( (temp[i] as string) != "" ) aOrder.Push( pIndex + "#" + pIndUnder + "#" + pIndKombi + "#" + (temp[i] as string) );
		}
		SetOrder();
	}
	
	/// <summary>
	/// Cancels the player's current action through its RalleliaAction component, if a player
	/// exists.
	/// </summary>
	public virtual void CancelCharacterAction()
	{
		if(MGS.Player)	((RalleliaAction)MGS.Player.GetComponent(typeof(RalleliaAction))).CancelAction();
	}
	
	/// <summary>
	/// Legt Orders aus dem Objekt im Array fest
	/// </summary>
	public virtual void SetOrder()
	{
		// Takes orders from the front until the queue is empty or a command clears
		// Data.interpreterWork; the rest stay queued until Update calls again.
		string b = "";
		
		while( aOrder.length > 0 )
		{
			b = (aOrder.Shift() as string);
			
			Array temp = b.Split(("#"[0]));
			
			// The header fields are kept on the instance because handlers such as NewObj read them
			// after dispatch.
			index 		= UnityBuiltins.parseInt( temp[0] as string );
			indUnder  = UnityBuiltins.parseInt( temp[1] as string );
			indKombi  = UnityBuiltins.parseInt( temp[2] as string );
			b 				= temp[3] as string;
			
			//Cutscene blockiert erst wieder
			if( startNewCutscene ) 
			{
				// Only the first order of a queue starts a cutscene and blocks input; the flag is
				// cleared once an active order has run.
				setCutscene(true);

				MGS.BlockPlayerInput(true);
				orderThatBlocksInv = false;
			}

			print("interpreter = " + b);
			
			//Parameterlose Steuerbefehle
			if(b.Length == 4 && b.Substring(0, 4) == "else") SetElse();
			else if(b.Length == 5 && b.Substring(0, 5) == "endif") SetEndif();
			
			// else and endif are applied above before this check, so they work even inside a
			// skipped branch. Only one flag exists, so branches do not nest: the first endif
			// re-enables everything. Each prefix includes its opening parenthesis, so no shorter
			// command name can match a longer one, and handlers receive the rest of the text
			// including the closing ")".
			if( orderActive )
			{
				if( b.Length == 4 && b.Substring(0,4) == "else" ) 
				{
				}
				else if( b.Length == 5 && b.Substring(0,5) == "endif" ) 
				{
				}
				else if( b.Length > 5 && b.Substring(0,5) == "text(" ) SetText(b.Substring(5, b.Length - 6) );
				else if( b.Length > 3 && b.Substring(0, 3) == "if(" ) SetIf(b.Substring(3));
										
				else if( b.Length > 8 && b.Substring(0,8) == "restart(" ) StartCoroutine(SetRestart(b.Substring(8) ));
				
				else if( b.Length > 6 && b.Substring(0,6) == "break(" ) Break();			
				else if( b.Length > 5 && b.Substring(0,5) == "wait(" ) Wait(b.Substring(5));

				else if( b.Length > 11 && b.Substring(0,11) == "startTimer(" ) startTimer(b.Substring(11));

				else if( b.Length > 8 && b.Substring(0,8) == "upsight(" ) Upsight(b.Substring(8));
				
				else if( b.Length > 10 && b.Substring(0,10) == "playSound(" ) PlaySound(b.Substring(10));
				else if( b.Length > 11 && b.Substring(0,11) == "playMusic1(" ) PlayMusic1(b.Substring(11));
				else if( b.Length > 11 && b.Substring(0,11) == "playMusic2(" ) PlayMusic2(b.Substring(11));
				else if( b.Length > 10 && b.Substring(0,10) == "playAtmo1(" ) PlayAtmo1(b.Substring(10));
				else if( b.Length > 10 && b.Substring(0,10) == "playAtmo2(" ) PlayAtmo2(b.Substring(10));
				else if( b.Length > 9 && b.Substring(0,9) == "stopAtmo(" ) StopAtmo(b.Substring(9));
				else if( b.Length > 10 && b.Substring(0,10) == "stopMusic(" ) StopMusic();
				else if( b.Length > 11 && b.Substring(0,11) == "stopMusic1(" ) StopMusic("1");
				else if( b.Length > 11 && b.Substring(0,11) == "stopMusic2(" ) StopMusic("2");
				
				else if( b.Length > 8 && b.Substring(0,8) == "playAni(" ) PlayAni(b.Substring(8));
				else if( b.Length > 14 && b.Substring(0,14) == "playAniToIdle(" ) PlayAniToIdle(b.Substring(14));
				else if( b.Length > 20 && b.Substring(0,20) == "setToPlayerPosition(" ) SetToPlayerPosition(b.Substring(20));
				else if( b.Length > 15 && b.Substring(0,15) == "playTextureAni(" ) PlayTextureAni(b.Substring(15));
				else if( b.Length > 20 && b.Substring(0,20) == "setTexturePageFrame(" ) SetTexturePageFrame(b.Substring(20));
				
				else if( b.Length > 10 && b.Substring(0,10) == "scrollInv(" ) ScrollInv(b.Substring(10));
				else if( b.Length > 11 && b.Substring(0,11) == "InvVisible(" ) InvVisible(b.Substring(11));
				
				else if( b.Length > 5 && b.Substring(0,5) == "goTo(" ) GoTo(b.Substring(5));
				else if( b.Length > 7 && b.Substring(0,7) == "lookTo(" ) LookTo(b.Substring(7));
				
				else if( b.Length > 13 && b.Substring(0,13) == "getSubtitles(" ) GetSubtitles(b.Substring(13));
				else if( b.Length > 10 && b.Substring(0,10) == "playVideo(" ) PlayVideo(b.Substring(10));
				
				else if( b.Length > 12 && b.Substring(0,12) == "setPosition(" ) SetPosition(b.Substring(12));
				else if( b.Length > 14 && b.Substring(0,14) == "setToWaypoint(" ) SetToWaypoint(b.Substring(14));
				else if( b.Length > 5 && b.Substring(0,5) == "stop(" ) Stop();

				else if( b.Length > 12 && b.Substring(0,12) == "setRotation(" ) SetRotation(b.Substring(12));
				else if( b.Length > 9 && b.Substring(0,9) == "setLight(" ) SetLight(b.Substring(9));
				else if( b.Length > 10 && b.Substring(0,10) == "setPlayer(" ) SetPlayer(b.Substring(10));
				else if( b.Length > 10 && b.Substring(0,10) == "switchInv(" ) SwitchInv(b.Substring(10));
				else if( b.Length > 9 && b.Substring(0,9) == "clearInv(" ) ClearInv(b.Substring(9));
				else if( b.Length > 13 && b.Substring(0,13) == "switchPlayer(" ) SwitchPlayer(b.Substring(13));	
				else if( b.Length > 16 && b.Substring(0,16) == "setSwitchButton(" ) SetSwitchButton(b.Substring(16));
				else if( b.Length > 12 && b.Substring(0,12) == "playSideAni(" ) PlaySideAni(b.Substring(12));		
				else if( b.Length > 17 && b.Substring(0,17) == "activateWalkMesh(" ) ActivateWalkMesh(b.Substring(17));
				else if( b.Length > 19 && b.Substring(0,19) == "deactivateWalkMesh(" ) DeactivateWalkMesh(b.Substring(19));
				else if( b.Length > 6 && b.Substring(0,6) == "blend(" ) Blend(b.Substring(6));
				else if( b.Length > 12 && b.Substring(0,12) == "startDialog(" ) StartDialog(b.Substring(12));
				else if( b.Length > 10 && b.Substring(0,10) == "endDialog(" ) EndDialog();
				else if( b.Length > 11 && b.Substring(0,11) == "playDialog(" ) PlayDialog(b.Substring(11));
				else if( b.Length > 19 && b.Substring(0,19) == "checkDialogOptions(" ) CheckDialogOptions(b.Substring(19));
				else if( b.Length > 12 && b.Substring(0,12) == "setGameHelp(" ) SetGameHelp(b.Substring(12));
				else if( b.Length > 14 && b.Substring(0,14) == "clearGameHelp(" ) ClearGameHelp();
				else if( b.Length > 14 && b.Substring(0,14) == "initHelpPages(" ) InitHelpPages(b.Substring(14));
				else if( b.Length > 9 && b.Substring(0,9) == "addDiary(" ) AddDiary(b.Substring(9));
				else if( b.Length > 14 && b.Substring(0,14) == "insertInDiary(" ) InsertInDiary(b.Substring(14));
				else if( b.Length > 10 && b.Substring(0,10) == "openDiary(" ) OpenDiary(b.Substring(10));
				else if( b.Length > 11 && b.Substring(0,11) == "clearDiary(" ) ClearDiary(b.Substring(11));
				else if( b.Length > 15 && b.Substring(0,15) == "setWalkthrough(" ) SetWalkthrough(b.Substring(15));
				else if( b.Length > 12 && b.Substring(0,12) == "setProgress(" ) SetProgress(b.Substring(12));
				else if( b.Length > 8 && b.Substring(0,8) == "objView(" ) ObjView(b.Substring(8));
				else if( b.Length > 12 && b.Substring(0,12) == "objViewBack(" ) ObjViewBack();
				else if( b.Length > 12 && b.Substring(0,12) == "closeupBack(" ) CloseupBack();
				else if( b.Length > 10 && b.Substring(0,10) == "setLoupes(" ) SetLoupes();
				else if( b.Length > 7 && b.Substring(0,7) == "setCam(" ) SetCam(b.Substring(7));
				else if( b.Length > 11 && b.Substring(0,11) == "setCamMove(" ) SetCamMove(b.Substring(11));
				else if( b.Length > 5 && b.Substring(0,5) == "quit(" ) SetQuit();
				else if( b.Length > 10 && b.Substring(0,10) == "loadScene(" ) LoadScene(b.Substring(10));
				else if( b.Length > 11 && b.Substring(0,11) == "setTooltip(" ) SetTooltip(b.Substring(11));						
				else if( b.Length > 4 && b.Substring(0,4) == "set(" ) Set(b.Substring(4));
				else if( b.Length > 7 && b.Substring(0,7) == "newObj(" ) NewObj(b.Substring(7));
				else if( b.Length > 7 && b.Substring(0,7) == "addInv(" ) AddInv(b.Substring(7));
				else if( b.Length > 7 && b.Substring(0,7) == "subInv(" ) SubInv(b.Substring(7));
				else if( b.Length > 7 && b.Substring(0,7) == "setVar(" ) SetVar(b.Substring(7));
				else if( b.Length > 8 && b.Substring(0,8) == "killObj(" ) KillObj(b.Substring(8));
				else if( b.Length > 8 && b.Substring(0,8) == "setFlag(" ) SetFlag(b.Substring(8));
				else if( b.Length > 17 && b.Substring(0,17) == "blockPlayerInput(" ) BlockPlayerInput(b.Substring(17));
				else if( b.Length > 17 && b.Substring(0,17) == "playTextureVideo(" ) PlayTextureVideo(b.Substring(17));
				else if( b.Length > 17 && b.Substring(0,17) == "stopTextureVideo(" ) StopTextureVideo(b.Substring(17));
				else if( b.Length > 11 && b.Substring(0,11) == "setPCInfos(" ) SetPCInfos(b.Substring(11));
				else if( b.Length > 22 && b.Substring(0,22) == "setCharacterTransform(" ) SetCharacterTransform(b.Substring(22));
				else if( b.Length > 15 && b.Substring(0,15) == "setSafeMGArray(" ) SetSafeMGArray(b.Substring(15));
				else if( b.Length > 17 && b.Substring(0,17) == "setSiriusMGArray(" ) SetSiriusMGArray(b.Substring(17));
				else if( b.Length > 20 && b.Substring(0,20) == "siriusMGstartButton(" ) SiriusMGstartButton();
				else if( b.Length > 18 && b.Substring(0,18) == "siriusMGendButton(" ) SiriusMGendButton();
				else if( b.Length > 13 && b.Substring(0,13) == "safeMGButton(" ) SafeMGButton();
				else if( b.Length > 15 && b.Substring(0,15) == "setCoinMGArray(" ) SetCoinMGArray(b.Substring(15));
				else if( b.Length > 18 && b.Substring(0,18) == "coinMGstartButton(" ) CoinMGstartButton();
				else if( b.Length > 16 && b.Substring(0,16) == "coinMGendButton(" ) CoinMGendButton();
				else if( b.Length > 16 && b.Substring(0,16) == "getCurrentScene(" ) GetCurrentScene(b.Substring(16));
				else if( b.Length > 14 && b.Substring(0,14) == "blockMovement(" ) BlockMovement(b.Substring(14));
				else if( b.Length > 15 && b.Substring(0,15) == "setMusic1Pitch(") SetMusic1Pitch(b.Substring(15));
				else if ( b.Length > 13 && b.Substring(0, 13) == "gameFinished(") gameFinished();
				else if ( b.Length>9 && b.Substring(0,9)=="autoSave(") AutoSave();
				else if ( b.Length>15 && b.Substring(0,15)=="deleteAutoSave(") DeleteAutoSave();
				else if(b.Length>7 && b.Substring(0, 7) == "rating(") Rating();
				else if (b != "")
				{
					// Any other non-empty command is shown as a text line, which also halts the
					// queue until its display time ends.
					Data.interpreterWork = false;
					SetText(b);	
				}
				
				// The end-of-queue cleanup below runs only when the last order was processed in an
				// active branch.
				startNewCutscene = false;
				
				if( aOrder.Count == 0 && !inLoadScene)
				{
					startNewCutscene = true;
					setCutscene(false);

					// Input stays blocked if a timer, player animation or blocking order such as a
					// dialog or diary is still pending.
					if( timer1 <= 0 && timer2 <= 0 && timer3 <= 0 && !playerAnimation && !orderThatBlocksInv) MGS.BlockPlayerInput(false);
					orderThatBlocksInv = false;
					doubleClickAnimationBlock = false;
				}
			}
			
			// A blocking command has cleared the flag; the loop stops here and Update resumes it
			// once a timer action sets it again.
			if( !Data.interpreterWork ) return;
		}
	}
	
	/// <summary>
	/// Strips ")" and spaces and sets the first music channel's pitch from the number, e.g.
	/// "setMusic1Pitch(1.2)" gives pitch 1.2.
	/// </summary>
	public virtual void SetMusic1Pitch(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		music1.pitch = UnityBuiltins.parseFloat(para);
	}
	
	/// <summary>
	/// Only the exact text "true" sets dontMove on the player's RalleliaAction; any other argument
	/// clears it.
	/// </summary>
	public virtual void BlockMovement(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		if( para == "true" ) ((RalleliaAction)MGS.Player.GetComponent(typeof(RalleliaAction))).dontMove = true;
		else ((RalleliaAction)MGS.Player.GetComponent(typeof(RalleliaAction))).dontMove = false;
	}
	
	/// <summary>
	/// Passes the argument, without ")" and spaces, to MGS.SetPlayer.
	/// </summary>
	public virtual void SetPlayer(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		MGS.SetPlayer(para);
	}
	
	/// <summary>
	/// Drops all remaining orders and re-enables execution, so a later queue does not start inside
	/// a skipped branch.
	/// </summary>
	public virtual void Break()
	{
		aOrder.Clear();
		SetEndif();
	}
	
	public virtual void ClearOrders()
	{
		aOrder.Clear();
	}

	/// <summary>
	/// The argument is in hundredths of a second: wait(150) sets waitTimer to 1.5 and blocks input
	/// until WaitTimerAction runs. Does nothing while doubleClickAnimationBlock is set.
	/// </summary>
	public virtual void Wait(string para)
	{
		if( !doubleClickAnimationBlock )
		{
			help = para.Split((")"[0]));
			para = help.join("");

			help = para.Split((" "[0]));
			para = help.join("");
			
			Data.interpreterWork = false;
			waitTimer = 0.01f * UnityBuiltins.parseFloat(para);
			MGS.BlockPlayerInput(true);
		}
	}
	
	/// <summary>
	/// Writes the current scene index into column 3 of the object whose index is given, by reusing
	/// Set; e.g. getCurrentScene(30) in scene 5 becomes Set("30,5").
	/// </summary>
	public virtual void GetCurrentScene(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Set(para + "," + Data.currentSceneIndex);
	}
	
	/// <summary>
	/// Arguments "player,scene" store the scene in which that player character is, e.g. "1,7" sets
	/// MGS.PlayerScenes[1] = 7.
	/// </summary>
	public virtual void SetPCInfos(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		string[] temp = para.Split((","[0]));
		
		MGS.PlayerScenes[ UnityBuiltins.parseInt( temp[0] ) ] = UnityBuiltins.parseInt( temp[1] );
	}
	
	/// <summary>
	/// Hands the cleaned argument to the MG_Safe component on the "CloseUp" object; the Sirius and
	/// Coin variants below follow the same pattern.
	/// </summary>
	public virtual void SetSafeMGArray(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		((MG_Safe)GameObject.Find("CloseUp").GetComponent(typeof(MG_Safe))).Load(para);
	}
	
	/// <summary>
	/// Reports a click to the MG_Safe_Button on the object MGS currently marks as interactable.
	/// </summary>
	public virtual void SafeMGButton()
	{
		((MG_Safe_Button)MGS.interactableObject.GetComponent(typeof(MG_Safe_Button))).ReportClick();
	}
	
	public virtual void SetSiriusMGArray(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		((MG_Sirius)GameObject.Find("CloseUp").GetComponent(typeof(MG_Sirius))).Load(para);
	}
	
	public virtual void SiriusMGstartButton()
	{
		((MG_Sirius_Button)MGS.interactableObject.GetComponent(typeof(MG_Sirius_Button))).ReportStartClick();
	}
	
	public virtual void SiriusMGendButton()
	{
		((MG_Sirius_Button)MGS.interactableObject.GetComponent(typeof(MG_Sirius_Button))).ReportEndClick();
	}
	
	public virtual void SetCoinMGArray(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		((MG_Coin)GameObject.Find("CloseUp").GetComponent(typeof(MG_Coin))).Load(para);
	}
	
	public virtual void CoinMGstartButton()
	{
		((MG_Coin_Button)MGS.interactableObject.GetComponent(typeof(MG_Coin_Button))).ReportStartClick();
	}
	
	public virtual void CoinMGendButton()
	{
		((MG_Coin_Button)MGS.interactableObject.GetComponent(typeof(MG_Coin_Button))).ReportEndClick();
	}

	/// <summary>
	/// Adds NavMesh area number para to the player's walkable mask: activateWalkMesh(3) ORs in 1
	/// &lt;&lt; 3 = 8, leaving other bits unchanged.
	/// </summary>
	public virtual void ActivateWalkMesh(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		NavMeshAgent Agent = (NavMeshAgent)MGS.Player.GetComponent(typeof(NavMeshAgent));
		
		Agent.walkableMask |= 1 << UnityBuiltins.parseInt(para);
	}
	
	/// <summary>
	/// Clears the given area bit: deactivateWalkMesh(3) ANDs the mask with ~8.
	/// </summary>
	public virtual void DeactivateWalkMesh(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
				
		help = para.Split((" "[0]));
		para = help.join("");

		NavMeshAgent Agent = (NavMeshAgent)MGS.Player.GetComponent(typeof(NavMeshAgent));
		
		Agent.walkableMask &= ~(1 << UnityBuiltins.parseInt(para));
	}

	/// <summary>
	/// Arguments are "playerIndex,mode". true saves the current player, switches index and loads
	/// that player's stored scene. change moves the inventory and switches index. changeNow moves
	/// the inventory and sets the player at once. false only switches the index, so the change
	/// applies when the next scene loads. Any other mode only prints an error.
	/// </summary>
	public virtual void SwitchPlayer(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
				
		Array temp = para.Split((","[0]));
		
		var switchtyp = temp[1];
		
		if( Equals( switchtyp ,"true" ) )
		{
			MGS.SavePlayerInfos();
				
			MGS.currentPlayerIndex = UnityBuiltins.parseInt( temp[0] as string );
					
			// The ",false" suffix makes LoadScene set Data.setPlayerPosition for the player being
			// switched to.
			LoadScene(MGS.PlayerScenes[MGS.currentPlayerIndex] + ",false");
		}
		else if( Equals( switchtyp ,"change" ) )
		{
			PanelInventory.SwitchAll( MGS.currentPlayerIndex, UnityBuiltins.parseInt( temp[0] as string ) );

			MGS.currentPlayerIndex = UnityBuiltins.parseInt( temp[0] as string );
			
		}
		else if( Equals( switchtyp ,"changeNow" ) )
		{
			
			PanelInventory.SwitchAll( MGS.currentPlayerIndex, UnityBuiltins.parseInt( temp[0] as string ) );
			MGS.SetPlayer(temp[0] as string);
			PanelInventory.SetInv();

		}
		else if( Equals( switchtyp ,"false" ) )
		{
					
			MGS.currentPlayerIndex = UnityBuiltins.parseInt( temp[0] as string );
			
		}
		else print("Fehlerhafter SwitchPlayerBefehl!! Mögliche Parameter: 'true' - Wechsel in andere Scene, 'false' Wechsel bei nächstem Szenen Laden, 'change' - Umziehen");
	}

	/// <summary>
	/// Arguments "lightName,true|false" switch the light component of the named object; a missing
	/// object or fewer than two arguments throws an exception.
	/// </summary>
	public virtual void SetLight(string para)
	{
		go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split(("," [0]));

		if( temp.length > 1 )
		{
			go = GameObject.Find( temp[0] as string );
							
			if( go != null ) 
			{//an/aus
				if( Equals(temp[1], "true") ) go.gameObject.light.enabled = true;
				else go.gameObject.light.enabled = false;
			}			
 			else throw (new System.Exception("Licht " + temp[0] + " in Szene " + Data.aObj[Data.currentSceneIndex, 1] + " !"));
		}
		else throw (new System.Exception("setLight() braucht 2 Parameter!"));
	}

	/// <summary>
	/// Two forms. With four arguments, "base,_,key,value" sets the flag of a combination entry.
	/// Otherwise "index,category,value" writes a numeric code into column 8 (Interact), 9 (Walk) or
	/// 10 (Special) of the object row. Unknown values only print a message.
	/// </summary>
	public virtual void SetFlag(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));
		
		//Kombinationsflag setzen
		if( temp.length == 4 )//einzelne Kombination        
        {
			bool combinationFound = false;
 				
			// Scans the rows following the base index while their type in column 0 is 20 or 21;
			// setting k to -1 makes k++ give 0 and ends the loop. Example: base 40 checks rows 41,
			// 42, … and stops at the first row that is not type 20 or 21, or at the one whose
			// column 12 equals the key.
			for( int k = 1, x = 0; k > 0; k ++ )
			{
				x = UnityBuiltins.parseInt( temp[0] as string) + k;
				 
				if( UnityBuiltins.parseInt( Data.aObj[x, 0]) != 20 && UnityBuiltins.parseInt(Data.aObj[x, 0]) != 21 ) k = -1;
				else if( Data.aObj[x,12] == temp[2] as string )
				{
					// A value of "true" is stored as an empty string in column 3; any other value
					// is stored as given.
					if( Equals(temp[3] as string, "true") ) Data.aObj[x,3] = "";
                    else Data.aObj[x,3] = temp[3] as string;  
                       
					k = -1;
					combinationFound = true;
				}
				
			}
				
			if( !combinationFound ) throw (new System.Exception(" Kombinationsflag in " + (temp[0] as string) + " sollte gesetzt werden.. keine Kombination mit " + (temp[2] as string) + " angegeben!" ));
		}
		else if( Equals(temp[1],"Interact") )
		{
			if (Equals(temp[2],"Everything")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),8] = "0";
			else if (Equals(temp[2],"NoInteract")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),8] = "1";
			else if (Equals(temp[2],"NoLook")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),8] = "2";
			else if (Equals(temp[2],"Nothing")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),8] = "3";
			else print("Fehler in 'SetFlag' bei ObjektIndex :" + (temp[0] as string));
		}
		else if( Equals(temp[1],"Walk") )
		{
			// The Walk codes are not in the order of the Interact codes: NoLook 0, WalkAlways 1,
			// NoInteract 2, WalkNever 3.
			if (Equals(temp[2],"NoLook")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),9] = "0";
			else if (Equals(temp[2],"WalkAlways")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),9] = "1";
			else if (Equals(temp[2],"WalkNever")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),9] = "3";
			else if (Equals(temp[2],"NoInteract")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),9] = "2";
			else print("Fehler in 'SetFlag' bei ObjektIndex :" + (temp[0] as string));
		}
		else if( Equals(temp[1],"Special") )
		{
			if (Equals(temp[2],"OnMouseCombi")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),10] = "1";
			else if (Equals(temp[2],"Normal")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),10] = "0";
			//3.NoDoubleClick
			else if (Equals(temp[2],"NoDoubleClick")) Data.aObj[UnityBuiltins.parseInt(temp[0] as string),10] = "3";
			else print("Fehler in 'SetFlag' bei ObjektIndex :" + (temp[0] as string));
		}
		else
		{
			print("Falsches Flag angesprochen mit \"" + temp[0] + "\"");
			
		}
	}
	
	/// <summary>
	/// "none" stores -1 as the active switch button. The inventory is refreshed at once only when
	/// there is no second argument or it is "now"; otherwise the value waits for the next refresh.
	/// </summary>
	public virtual void SetSwitchButton(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		help = para.Split((","[0]));
			
		
		if( Equals(help[0], "none") ) Data.activeSwitchButton = -1;
		else Data.activeSwitchButton = UnityBuiltins.parseInt(help[0] as string);
		
		if( help.length == 1 || (help[1] as string) == "now" ) PanelInventory.SetSwitchButton();
	}
	
	/// <summary>
	/// Only the exact text "true" blocks input; any other argument unblocks it.
	/// </summary>
	public virtual void BlockPlayerInput(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		if( para == "true" ) MGS.BlockPlayerInput(true);
		else MGS.BlockPlayerInput(false);
	}
	
	/// <summary>
	/// Arguments "name,x,z" move an object, or the player after its current action is stopped, in
	/// local space; the y coordinate is kept. Each axis is changed on a copy of the Vector3 and
	/// written back, since localPosition returns a value copy.
	/// </summary>
	public virtual void SetPosition(string para)
	{
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));
		
		if( Equals(temp[0], "player") ) 
		{
			go = MGS.Player;
			((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).StopAction();
		}
		else go = GameObject.Find( (temp[0] as string) );

		Vector3 pos = go.transform.localPosition;
		pos.x = UnityBuiltins.parseFloat( (temp[1] as string) );
		go.transform.localPosition = pos;
		
		pos = go.transform.localPosition;
		pos.z = UnityBuiltins.parseFloat( (temp[2] as string) );
		go.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Arguments "name,waypoint[,rotate]" copy the waypoint's world x and z to the object and keep
	/// its own height; "rotate" also copies the waypoint's rotation.
	/// </summary>
	public virtual void SetToWaypoint(string para)
	{
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));

		if( Equals(temp[0], "player" ) )
		{
			go = MGS.Player;
			((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).StopAction();
		}
		else go = GameObject.Find( (temp[0] as string) );
				
		GameObject waypoint = GameObject.Find( (temp[1] as string) );
		
		Vector3 pos = go.transform.position;
		pos.x = waypoint.transform.position.x;
		go.transform.position = pos;
		
		pos = go.transform.position;
		pos.z = waypoint.transform.position.z;
		go.transform.position = pos;
		
		if( temp.length > 2 && Equals(temp[2], "rotate" ) ) go.transform.rotation = waypoint.transform.rotation;
	}
	
	/// <summary>
	/// Stops the player's current action through RalleliaAction.StopAction.
	/// </summary>
	public virtual void Stop()
	{
		GameObject go = null;		

		go = MGS.Player;
		
		((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).StopAction();
	}
	
	/// <summary>
	/// Assigns the object's world position to its local position, which moves it whenever the
	/// parent is not at the origin without rotation or scale.
	/// </summary>
	public virtual void SetPositionToObject(string para)
	{
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));
		
		if( Equals(temp[0], "player") ) 
		{
			go = MGS.Player;
		}
		else go = GameObject.Find( (temp[0] as string) );
		
		go.transform.localPosition = go.transform.position;
	}
	
	/// <summary>
	/// Arguments "name,x,y,z[,next]". With "next" the angles are stored in nextRotation of
	/// SetCharacterAnimations and nothing rotates yet. Otherwise the rotation is reset to identity
	/// and each local Euler angle is set in turn.
	/// </summary>
	public virtual void SetRotation(string para)
	{
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));
		
		if( Equals(temp[0], "player") ) 
		{
			go = MGS.Player;
		}
		else go = GameObject.Find( (temp[0] as string) );
		
		if( temp.length > 4 && Equals(temp[4], "next") ) ((SetCharacterAnimations)go.GetComponent(typeof(SetCharacterAnimations))).nextRotation = new Vector3( UnityBuiltins.parseFloat( temp[1] as string ), UnityBuiltins.parseFloat( temp[2] as string ), UnityBuiltins.parseFloat( temp[3] as string ) );
		else 
		{
			go.transform.localRotation = Quaternion.identity;
			
			Vector3 angles = go.transform.localEulerAngles;
			angles.x = UnityBuiltins.parseFloat( temp[1] as string );
			go.transform.localEulerAngles = angles;
			
			angles = go.transform.localEulerAngles;
			angles.y = UnityBuiltins.parseFloat( temp[2] as string );
			go.transform.localEulerAngles = angles;
			
			angles = go.transform.localEulerAngles;
			angles.z = UnityBuiltins.parseFloat( temp[3] as string );
			go.transform.localEulerAngles = angles;
		}
	}
	
	/// <summary>
	/// Builds the subtitles for a video from column 13 of the given object, a "#"-separated list of
	/// indices into Data.aText. Each text has the form "text|speaker|…|start-end", and field 2 is
	/// not read.
	/// </summary>
	public virtual void GetSubtitles(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		print("Parameter: " + para);	
		string temp = (Data.aObj[UnityBuiltins.parseInt(para), 13]);

		print("Subtitles: " + temp);
		
		// After this loop every entry holds the looked-up text instead of its index; a non-numeric
		// entry makes int.Parse throw.
		Array lines = temp.Split(("#"[0]));
	
		int i;
		for (i = 0; i < lines.length; i++)
		{
			print("Index: " + i + "  TextIndex: " + lines[i]);
			lines[i] = Data.aText[int.Parse((lines[i] as string))];
			print(lines[i] as string);
		}

		// One row per subtitle: column 0 holds the start time, column 1 the end time, both still
		// as strings.
		Data.subtitlesTimes = (string[,])System.Array.CreateInstance(typeof(string), new int[]{lines.length, 2});

		string subTimesTemp;
		string[] subTime = null;
		
		// Continue wenn die Subtitles nicht fehlerhaft sind
		if( ((lines[0] as string).ToString().Split(("|"[0])) ).Length > 1 ) 
		{
			// Only the first line is checked for a "|" separator; every line must have at least
			// four fields and a "-" in the time field.
			for(int n = 0; n < lines.length; n++)
			{
				print("Sub: " + n);
				// Texts and names are appended to the existing Data strings, separated by "$".
				// Example: "Hi|Guide|x|1.5-3.0" appends "Hi$" and "Guide$" and stores times "1.5"
				// and "3.0".
				Data.subtitlesTexts = Data.subtitlesTexts + ( ((lines[n] as string).ToString().Split(("|"[0]))[0]) ) + '$';
				Data.subtitlesNames = Data.subtitlesNames + ( ((lines[n] as string).ToString().Split(("|"[0]))[1]) ) + '$';
				subTimesTemp = ( ((lines[n] as string).ToString().Split(("|"[0]))[3]) );
				subTime = subTimesTemp.Split(("-"[0]));
				
				print("TH2: " + subTime[0]);
				Data.subtitlesTimes[n, 0] = subTime[0];
				Data.subtitlesTimes[n, 1] = subTime[1];
				print("DST:" + Data.subtitlesTimes[0, 1]);
			}
			
			//Cutting of the last $ cause of unneccesary subtitle.
			Data.subtitlesNames=Data.subtitlesNames.Substring(0,Data.subtitlesNames.Length-1);
			// Removing the final "$" avoids an empty last entry when the strings are split again.
			Data.subtitlesTexts=Data.subtitlesTexts.Substring(0,Data.subtitlesTexts.Length-1);
			Data.videoSubtitlesShowing = true;
		}
		
	}
	
	/// <summary>
	/// Spille Video mit parametern mit welcher
	/// Audiodatei, ob es eine Speaker hat und untertitel (getSubtitles) ab.
	/// </summary>
	public virtual void PlayVideo(string para)
	{
		// Arguments "video,audio[,localized]". The video plays on the "Video" object while the
		// audio clip runs on videoSound, and the clip's length sets when the queue continues.
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		MGS.DeactivateTimeout();
		
		((TestMobileTexture)GameObject.Find("Video").GetComponent(typeof(TestMobileTexture))).Play(temp[0] as string, Data.isIPhone);
		
		if( GameObject.Find( "PauseMenu" ) )
		{
			MGS.videoPauseMenu = GameObject.Find( "PauseMenu" );
			MGS.videoPauseMenu.SetActive(false);
		}
		
		MGS.videoIsPaused = false;
		MGS.playMode = false;
		print("PlayMode = false");
		MGS.videoPlaying = true;
		
		// Localized video audio comes from the speech language folder, or from the "en" folder
		// when no speech language is set; otherwise from VideoAudio.
		if( temp.length > 2 && Equals(temp[2],"true")  ) 
		{
			if( !LocalizationManager.locaManager.IsNone("speech") ) aClip = Resources.Load("Localization/" + LocalizationManager.locaManager.GetContentPath("speech") + "/videoAudio/" + (temp[1]))as AudioClip;
			else aClip = Resources.Load("Localization/" + "en" + "/videoAudio/" + (temp[1]))as AudioClip;
		}
		else aClip = Resources.Load("VideoAudio/" + temp[1]) as AudioClip;
						
		videoSound.clip = aClip;
		videoSound.Play();
		
		// The countdown ends 0.055 s before the audio, then VideoTimerAction stops the video and
		// resumes the queue; the interpreter stays halted until then.
		videoTimer = aClip.length - 0.055f;
		
		Data.interpreterWork = false;
	}
	
	/// <summary>
	/// Starts the MobileMovieTexture on the named object.
	/// </summary>
	public virtual void PlayTextureVideo(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		((MMT.MobileMovieTexture)GameObject.Find(para).GetComponent(typeof(MMT.MobileMovieTexture))).Play();
	}
	
	/// <summary>
	/// Rather than stopping, sets the named movie texture to second 2.
	/// </summary>
	public virtual void StopTextureVideo(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		((MMT.MobileMovieTexture)GameObject.Find(para).GetComponent(typeof(MMT.MobileMovieTexture))).SetToSecond(2);
	}
	
	/// <summary>
	/// Ends a video: resumes the queue and lets MGS stop playback.
	/// </summary>
	public virtual void VideoTimerAction()
	{
		Data.interpreterWork = true;
		MGS.StopVideo();
	}
	
	/// <summary>
	/// Clears the blocking flag so the end of the queue may unblock input again, then ends the
	/// dialog in MGS.
	/// </summary>
	public virtual void EndDialog()
	{
		orderThatBlocksInv = false;
			
		MGS.EndDialog();
	}
	
	/// <summary>
	/// "quick" is passed to MGS.StartDialog as -1, other arguments as their number. The blocking
	/// flag keeps input blocked after the queue ends, and the inventory is hidden.
	/// </summary>
	public virtual void StartDialog(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		help = para.Split((" "[0]));
		para = help.join("");
		
		if(para == "quick") para = "-1";
		
		orderThatBlocksInv = true;
		
		MGS.StartDialog(UnityBuiltins.parseInt(para));
		PanelInventory.hideInventory();
	}
	
	/// <summary>
	/// Ignores its argument, sets the blocking flag and restarts the dialog through
	/// MGS.ResetDialog.
	/// </summary>
	public virtual void PlayDialog(string para)
	{
		orderThatBlocksInv = true;
		
		MGS.ResetDialog();
	}
	
	/// <summary>
	/// Arguments "start,target". Counts how many dialog-option rows (type 6) from start on have
	/// "true" in column 3, and writes the count as text into column 3 of the target.
	/// </summary>
	public virtual void CheckDialogOptions(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		int v = 0;
		
		// Setting i to -2 makes i++ give -1 and ends the loop. Scanning stops at any row that is
		// neither type 6 nor 7, or at a type 7 row, whether its value is "true" (break) or not.
		// Example: rows 6/true, 6/false, 6/true, then type 0 give 2.
		for (int i = UnityBuiltins.parseInt(temp[0] as string); i > -1; i++)
		{
			if( UnityBuiltins.parseInt(Data.aObj[i, 0]) == 7 )
			{
				if( Equals(Data.aObj[i, 3], "true") )
				{
					break;
				}
				else i = -2;
			}
			else if( UnityBuiltins.parseInt(Data.aObj[i, 0]) == 6 )
			{
				if( Equals(Data.aObj[i, 3],"true") )v++;
			}
			else i = -2;
		}
		
		Data.aObj[UnityBuiltins.parseInt( (temp[1] as string) ), 3] = v.ToString();		
	}
	
	/// <summary>
	/// Only strips ")" from the argument; nothing else is changed.
	/// </summary>
	public virtual void SetGameHelp(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
	}
	
	/// <summary>
	/// Removes game help through the diary's NoHelp.
	/// </summary>
	public virtual void ClearGameHelp()
	{
		Diary.NoHelp();
	}
	
	/// <summary>
	/// Passes two integers, "a,b", to the diary's InitHelpPages.
	/// </summary>
	public virtual void InitHelpPages(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		Diary.InitHelpPages(UnityBuiltins.parseInt( (temp[0] as string) ), UnityBuiltins.parseInt( (temp[1] as string) ));
	}

	/// <summary>
	/// Forms: "n" and "n,false" add entry n at 0 with animation; "n,m" adds it at m with animation;
	/// "n,m,false" adds it without animation. Every animated add plays the diary sound and shows
	/// the inventory's diary notice.
	/// </summary>
	public virtual void AddDiary(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");

		Array temp = para.Split((","[0]));
		
		if( temp.length > 1 )
		{
			//Mit Animation
			if( Equals(temp[1], "false") ) 
			{
				Diary.Add( UnityBuiltins.parseInt( (temp[0] as string) ),0,true);
				PlaySound("Sounds/effects/tagebucheintrag");
				PanelInventory.showDiaryEntry();
			}
			else
			{
				//Ohne Animation
				if( temp.length > 2 && Equals(temp[2], "false")) Diary.Add( UnityBuiltins.parseInt( (temp[0] as string) ), UnityBuiltins.parseInt( (temp[1] as string) ) );
				else //Mit Animation
				{
					Diary.Add( UnityBuiltins.parseInt( (temp[0] as string) ), UnityBuiltins.parseInt( (temp[1] as string) ),true );
					PlaySound("Sounds/effects/tagebucheintrag");
					PanelInventory.showDiaryEntry();
				}
			}
		}
		else 		//Mit Animation ohne Index
		{
			Diary.Add( UnityBuiltins.parseInt( (temp[0] as string) ),0,true );
			PlaySound("Sounds/effects/tagebucheintrag");
			PanelInventory.showDiaryEntry();
		}
	}
	
	/// <summary>
	/// Needs four arguments; the first three are passed as integers and the fourth is false only
	/// for the exact text "false".
	/// </summary>
	public virtual void InsertInDiary(string para)
	{
		print("Interpreter Insert");
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		if( (temp[3] as string) == "false" ) Diary.Insert( UnityBuiltins.parseInt( (temp[0] as string) ), UnityBuiltins.parseInt( (temp[1] as string) ), UnityBuiltins.parseInt( (temp[2] as string) ), false );
		else Diary.Insert( UnityBuiltins.parseInt( (temp[0] as string) ), UnityBuiltins.parseInt( (temp[1] as string) ), UnityBuiltins.parseInt( (temp[2] as string) ), true );
	}
	
	/// <summary>
	/// Passes every comma-separated argument, parsed as an integer, in order to the diary's
	/// SetWalkthrough.
	/// </summary>
	public virtual void SetWalkthrough(string para)
	{
		print("Interpreter Insert");
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		int[] index = new int[temp.length];
		for(int i = 0; i < temp.length; i++) index[i] = UnityBuiltins.parseInt( (temp[i] as string) );
		
		Diary.SetWalkthrough(index);
	}
	
	/// <summary>
	/// Arguments "page[,target]". One argument uses the diary's default Jump; "true" jumps to the
	/// first page, "false" to the last, and a number to that page. The diary then takes over the
	/// screen: loupes, tooltips, options, inventory and interface are hidden, input is blocked and
	/// play mode is off.
	/// </summary>
	public virtual void OpenDiary(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		orderThatBlocksInv = true;
		
		Array temp = para.Split((","[0]));
		
		Diary.Show( UnityBuiltins.parseInt( (temp[0] as string ) ) );
		
		if( temp.length == 1) Diary.Jump();
		else if( temp.length > 1 ) 
		{
			if( Equals( (temp[1] as string), "true" ) ) Diary.JumpToFirstPage();
			else if( Equals( (temp[1] as string), "false" ) ) Diary.JumpToLastPage();
			else Diary.Jump( UnityBuiltins.parseInt( (temp[1] as string ) ) );
		}
		
		//Hide Loupen und Deaktiviere Tooltips - Cutscene
		
		MGS.HideLoupes();
		Data.menu = true;
		MGS.TooltipTopAlwaysVisible = false;
		MGS.hideTooltip();
		((MenuOptionsPanel)GameObject.Find("PanelOptions").GetComponent(typeof(MenuOptionsPanel))).Hide();

		MGS.BlockPlayerInput(true);
		MGS.playMode = false;
		print("PlayMode = false");
		if (MGS.Player) ((RalleliaAction)MGS.Player.GetComponent(typeof(RalleliaAction))).StopAction();
		PanelInventory.hideInventory();	
		MGS.HideInterface();
	}
	
	/// <summary>
	/// Empty argument clears the whole diary, "pointer,n" clears pointer n, and any other argument
	/// is parsed as one number for a selective clear.
	/// </summary>
	public virtual void ClearDiary(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		print("Interpreter: CleanDiary - " + para);
		
		Array temp = para.Trim().Split((","[0]));
		
		// Spaces are not stripped here, so the empty test is on the trimmed text; int.Parse
		// accepts surrounding whitespace but throws on anything else.
		if (para.Trim() != "")
		{
			if( Equals(temp[0], "pointer" ) ) 
			{
				Diary.CleanPointer( int.Parse( (temp[1] as string) ) );
				print("Interpreter: PointerClean");
			}
			else
			{
				Diary.CleanDiary( int.Parse(para) );
				print("Interpreter: SelectiveClean");
 			}
		}
		else
		{
			print("Interpreter: FullClean");
			Diary.CleanDiary();
		}
	}
	

	/// <summary>
	/// GoTo: Ruft die Action im RalleliaAction Script auf, die eine Transform Lerp-Funktion druchführt
	/// und am Ende eine animation "idle" abspielt.
	/// </summary>
	/// <param name='para'>
	/// Player oder den Namen der entsprechenden Szene, auf den der Command angewendet wird,
	/// gefolgt von den Namen des neuen Objekts, die angelaufen werden soll. 
	///
	/// Erlaubt ist nun auch einen Waypoint + eine bleibende Rotation
	/// </param>
	public virtual void GoTo(string para)
	{
		// Arguments "who,target,turnTarget[,false]"; the third argument must be present. A fourth
		// "false" halts the queue until the walk ends.
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		print("GoTo");

		if( Equals(temp[0], "player") ) {
			go = MGS.Player;
		}
		else go = GameObject.Find( (temp[0] as string) );
		
		if( go != null ) 
		{
			// With a distinct turn target the character walks to target and then turns to it; with
			// "false" or the same name it walks to the target's position.
			if( !Equals(temp[2], "false") && !Equals(temp[1], temp[2]) )
			{
				((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).GoAndTurn(GameObject.Find(temp[1] as string), GameObject.Find(temp[2] as string), false);
			}
			else ((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).ActionBG(GameObject.Find(temp[1] as string).transform.position, false);
		}

		// The interpreter is halted and startInterpreterWork is left for the character's
		// RalleliaAction to act on when it arrives.
		if( go != null && temp.length > 3 && Equals(temp[3], "false") ) 
		{
			MGS.BlockPlayerInput(true);
			Data.interpreterWork = false;
			((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).startInterpreterWork = true;
		}
	}
	
	
	/// <summary>
	/// LookTo: Lässt den Player ein Object anschaun indem er sich umdreht
	/// </summary>
	/// <param name='para'>
	/// Player oder den Namen der entsprechenden Szene, auf den der Command angewendet wird,
	/// gefolgt von den Namen des neuen Objekts, die angelaufen werden soll.
	/// </param>
	public virtual void LookTo(string para)
	{
		// Arguments "who,target"; nothing happens unless both objects exist, and then
		// RalleliaAction turns the character to face the target.
		print("LOOKTO");
		GameObject go = null;
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));

		if( Equals(temp[0], "player") ) {
			print("Player");
			go = MGS.Player;
		}
		else go = GameObject.Find( (temp[0] as string) );

		if( go != null && GameObject.Find( (temp[1] as string) ) != null ) {
			print("Action");
			((RalleliaAction)go.GetComponent(typeof(RalleliaAction))).LookObj(go, GameObject.Find( (temp[1] as string) ), false);
		}
	}
	
	
	/// <summary>
	/// Die Sichtbarkeit des Inventars wird auf sichtbar(true) bzw auf unsichtbar(false) gestellt.
	/// </summary>
	/// <param name='para'>
	/// true oder false
	/// </param>
	public virtual void InvVisible(string para)
	{
		// Exactly "true" shows the inventory through MGS; any other argument hides it.
		help = para.Split((")"[0]));
				
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		if( Equals( para, "true") ) MGS.showInventory();
		else MGS.hideInventory();
	}
	
	
	/// <summary>
	/// Scrollt das Inventar um einen bzw mehrere Plätze im Inventar.
	/// </summary>
	/// <param name='para'>
	/// Die Anzahl der Plätze als Integer.
	/// </param>
	public virtual void ScrollInv(string para)
	{
		// Adds the signed count to the scroll index, e.g. scrollInv(-2) moves two places back, and
		// redraws the inventory.
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		PanelInventory.scrollIndex = PanelInventory.scrollIndex + UnityBuiltins.parseInt(para);
		PanelInventory.SetInv();
	}
	
	
	//--------------------------------------------------------------------------
	//-------------------------------Animation Begin----------------------------
	//--------------------------------------------------------------------------	
	
	/// <summary>
	/// Spielt die Animation an die gegebenen Stelle ab (ersetzt PlayAni & SetIdle Funktion in Scriptlanguage)
	/// </summary>
	public virtual void PlayAniToIdle(string para)
	{
		// Arguments "who,play,idle[,mode]". The idle clip is stored on the character first, then
		// PlayAni runs the play clip. Equal names loop it, a fourth argument is passed on as
		// PlayAni's mode, and without one PlayAni uses its default.
		if(!doubleClickAnimationBlock )
		{
			GameObject go = null;
			
			help = para.Split((")"[0]));
			para = help.join("");
			
			help = para.Split((" "[0]));
			para = help.join("");
			
			Array temp = para.Split((","[0]));//Characterbezeichnung,Play - Name,Idle - Name
			
			if( Equals(temp[0], "player") ) go = MGS.Player;
			else go = GameObject.Find( (temp[0] as string) );	

			((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).SetIdle( (temp[2] as string) );//Idle wird in Character-Script gespeichert
			
			if( (temp[1] as string).Trim() == (temp[2] as string).Trim() ) PlayAni( temp[0] + "," + temp[1] + ",loop");//wenn Animationsname ident, dann läuft endlos
			else if( temp.length > 3 ) PlayAni( temp[0] + "," + temp[1] + "," + temp[3] );
			else PlayAni( temp[0] + "," + temp[1] );
			
		}
	}
	
	
	/// <summary>
	/// Spielt die Animation ohne automatischer Rückkehr in die Idle ab.
	/// </summary>
	/// <param name='para'>
	/// player oder den Namen des Characters (= auf den GameObject wird die Animation abgespielt),
	/// gefolgt von den Namen des Clips und false, falls das Sprachskript gestoppt werden soll, sowie "loop",
	/// falls die Animation dauerd abgespielt werden soll oder einer Floatzahl_.001-3600_, falls die Szene
	/// bis zu ihrer Beendigung gestoppt werden muss.
	/// </param>
	public virtual void PlayAni(string para)
	{	
		// Arguments "who,clip[,mode]". Plays the clip, loading it first when the character does
		// not have it, and records the character for the timer actions. The mode decides whether
		// the queue waits, the clip loops or an idle return follows. Does nothing while
		// doubleClickAnimationBlock is set.
		if( !doubleClickAnimationBlock )
		{
			GameObject go = null;
			
			help = para.Split((")"[0]));
			para = help.join("");
			
			help = para.Split((" "[0]));
			para = help.join("");
			
			Array temp = para.Split((","[0]));
			
			if( Equals(temp[0],"player") ) go = MGS.Player;
			else go = GameObject.Find(temp[0] as string);

			if( go != null ) 
			{
				SetCharacterAnimations curScr = ((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations)));
				
				lastAnimatedObj = temp[0] as string;

				// A missing clip is loaded from the prefab at
				// CharacterAnimations/<dir>/<dir>@<clip>, where dir is the character's
				// aniDirectory, and added under the clip name.
				AnimationClip clip = go.gameObject.animation.GetClip( (temp[1] as string) );
				
				if( clip == null )
				{
					print( "CharacterAnimations/" + curScr.aniDirectory + "/" + (temp[1] as string) );
					
					GameObject clipObj = (GameObject) Resources.Load( "CharacterAnimations/" + curScr.aniDirectory + "/" + curScr.aniDirectory + "@" + (temp[1] as string) );
					clip = clipObj.animation.GetClip( (temp[1] as string) );

					go.animation.AddClip( clip, (temp[1] as string) );
				}
				
				// A running animation is cross-faded over 0.2 s; the timers below end 0.2 s before
				// the clip so the fade back to idle overlaps its end.
				if( go.gameObject.animation.isPlaying )
				{
					go.gameObject.animation.CrossFade( (temp[1] as string), 0.2f );
					curScr.SetPlayingAnimation( (temp[1] as string) );
				}
				else
				{
					go.gameObject.animation.Play( (temp[1] as string) );
					curScr.SetPlayingAnimation( (temp[1] as string) );
				}
			}

			// Only three-argument calls reach the mode switch; with two arguments only timer1 is
			// set, so the queue continues while the clip plays.
			if( go != null && temp.length == 3 )
			{
				if( Equals(temp[2], "false") )//Interpreter wird gestoppt
				{
					((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).stopped = false;
					MGS.BlockPlayerInput(true);
					Data.interpreterWork = false;
					
					// Example: a 2 s clip gives timer1 = 1.8, after which TimerAction1 resumes the
					// queue and returns the character to idle.
					timer1 = go.gameObject.animation[temp[1] as string].clip.length - 0.2f;
				}
				else if( Equals(temp[2], "loop") )//Animation wird endlos wiederholt
				{
					((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).stopped = false;
					go.gameObject.animation[temp[1] as string].wrapMode = WrapMode.Loop;
				}
				else if( Equals(temp[2], "stop") )//Die Animation wird auf den Idlezustand zurückgesetzt
				{
					((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).stopped = true;
				}
				else if( Equals(temp[2], "false-stop") )
				{
					MGS.BlockPlayerInput(true);
					Data.interpreterWork = false;
					
					timer1 = go.gameObject.animation[temp[1] as string].clip.length - 0.2f;
					((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).stopped = true;
				} 
				else if (Equals(temp[2], "goOn"))
				{
				}
				else //Mit bleibender Animation als Idle
				{
					((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations))).stopped = false;
					Data.interpreterWork = false;
					MGS.BlockPlayerInput(true);
					// A numeric mode resumes the queue after that fraction of the clip and keeps
					// the idle return for timer3. Example: a 2 s clip with 0.5 resumes after 1 s
					// and returns to idle at 1.8 s; TimerAction1 skips idle because timer3 is
					// still running.
					timer1 = go.gameObject.animation[temp[1] as string].clip.length * UnityBuiltins.parseFloat(temp[2] as string);
					timer3 = go.gameObject.animation[temp[1] as string].clip.length - 0.2f;
				}
			}
			else if( go != null ) timer1 = go.gameObject.animation[temp[1] as string].clip.length - 0.2f;
		}
	}
	
	/// <summary>
	/// Sets to Player position.
	/// </summary>
	/// <param name='para'>
	/// Para = gameobjectName,the Player-Position should be transfered(not the animation!).....(e.g:Rallelia,player)
	/// </param>
	public virtual void SetToPlayerPosition(string para)
	{
		// Argument "name" (a second argument is ignored): copies the player's local position and
		// local Euler angles onto the named object; its animation is not changed.
		GameObject go = null;
			
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		go = GameObject.Find(temp[0] as string);
		
		go.transform.localPosition = new Vector3(MGS.Player.transform.localPosition.x, MGS.Player.transform.localPosition.y, MGS.Player.transform.localPosition.z);
		go.transform.localEulerAngles = new Vector3(MGS.Player.transform.localEulerAngles.x, MGS.Player.transform.localEulerAngles.y, MGS.Player.transform.localEulerAngles.z);
	}

	/// <summary>
	/// Ruft die Animationen der zu animierenden Charaktere im Animation-Script des aufgerufenen Objekts auf
	/// </summary>
	/// <param name='para'>
	/// player oder den Namen des Characters (= auf den GameObject wird die Animation abgespielt),
	/// gefolgt von den Namen des Clips
	/// </param>
	public virtual void PlaySideAni(string para)
	{
		// Plays a clip once on a character like PlayAni, loading it the same way when missing, but
		// sets no timers and does not halt the queue.
		GameObject go = null;
			
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		if( Equals(temp[0], "player") ) go = MGS.Player;
		else go = GameObject.Find(temp[0] as string);

		if( go != null ) 
		{
			SetCharacterAnimations curScr = ((SetCharacterAnimations)go.gameObject.GetComponent(typeof(SetCharacterAnimations)));
			
			lastAnimatedObj = temp[0] as string;

			AnimationClip clip = go.gameObject.animation.GetClip( (temp[1] as string) );

			#region Prefabload
			if( clip == null )
			{
				print( "CharacterAnimations/" + curScr.aniDirectory + "/" + (temp[1] as string) );
				
				GameObject clipObj = (GameObject) Resources.Load( "CharacterAnimations/" + curScr.aniDirectory + "/" + curScr.aniDirectory + "@" + (temp[1] as string) );
				clip = clipObj.animation.GetClip( (temp[1] as string) );

				go.animation.AddClip( clip, (temp[1] as string) );
			}			
			#endregion

			go.gameObject.animation.Play( (temp[1] as string) );
		}
	}

	/// <summary>
	/// Arguments "seconds[,caption]". Shows the fade plane, halts the queue and blocks input until
	/// BlendAction runs; a numeric caption is looked up in Data.aText, any other text is shown as
	/// is.
	/// </summary>
	public virtual void Blend(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));

		((SceneFadeScript)blackFadePlane.GetComponent(typeof(SceneFadeScript))).show();
		Data.interpreterWork = false;
		MGS.BlockPlayerInput(true);
		blendTimer = UnityBuiltins.parseFloat(temp[0] as string);
		
		if( (temp.length > 1) && !Equals(temp[1], "" ) )
		{
			print("Blend: " + (temp[1] as string));
			
			int i = 0;
			string s = temp[1] as string;
			
			if( int.TryParse( (temp[1] as string).Trim() , out i ) )
			{
				print(i);
				s = Data.aText[i];
				print(s);
			}
			
			blendText.guiText.text = s;
		}
	}

	/// <summary>
	/// Arguments "name[,mode]". "false" makes the texture animation restart the interpreter at its
	/// end and halts the queue; "backwards" and "forward" set direction only; the combined "-false"
	/// forms do both. The animation is then started in every case.
	/// </summary>
	public virtual void PlayTextureAni(string para)
	{
		GameObject go = null;
			
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		go = GameObject.Find(temp[0] as string);
		
		if( go != null ) 
		{
			if( temp.length > 1 )
			{
			if( (temp[1] as string) == "false" )
			{
				((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).startInterpreterOnEnd = true;
				Data.interpreterWork = false;
			}
			else if( (temp[1] as string) == "backwards" ) ((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).backwards = true;
			else if( (temp[1] as string) == "forward" ) ((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).backwards = false;
			else if( (temp[1] as string) == "backwards-false" ) 
			{
				((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).backwards = true;
				((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).startInterpreterOnEnd = true;
				Data.interpreterWork = false;
			}
			else if( (temp[1] as string) == "forward-false" ) 
			{
				((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).backwards = false;
				((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).startInterpreterOnEnd = true;
				Data.interpreterWork = false;
			}
			}
			
			
			((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).startAnimation = true;
		}
	}
	
	/// <summary>
	/// "last" and "first" jump to the end frames; any other argument is parsed as a frame number.
	/// </summary>
	public virtual void SetTexturePageFrame(string para)
	{
		GameObject go = null;
		Array temp = null;
			
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		temp = para.Split((","[0]));
		
		go = GameObject.Find(temp[0] as string);
		
		if( go != null ) 
		{
			if( Equals(temp[1], "last") ) ((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).SetToLastFrame();
			else if( Equals(temp[1], "first") ) ((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).SetToFirstFrame();
			else ((TexturePageAnimation)go.GetComponent(typeof(TexturePageAnimation))).SetFrame(UnityBuiltins.parseInt(temp[1] as string));
		}
	}

	/// <summary>
	/// Arguments "player,scene,px,py,pz,rx,ry,rz" store where that player character is to appear:
	/// its scene and the local position and Euler angles of its stored transform.
	/// </summary>
	public virtual void SetCharacterTransform(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		help = para.Split((","[0]));
		
		MGS.PlayerScenes[UnityBuiltins.parseInt(help[0] as string)] = UnityBuiltins.parseInt(help[1] as string);
		
		MGS.PlayerPositions[UnityBuiltins.parseInt(help[0] as string)].localPosition = new Vector3( UnityBuiltins.parseFloat(help[2] as string), UnityBuiltins.parseFloat(help[3] as string), UnityBuiltins.parseFloat(help[4] as string) );
		
		MGS.PlayerPositions[UnityBuiltins.parseInt(help[0] as string)].localEulerAngles = new Vector3( UnityBuiltins.parseFloat(help[5] as string), UnityBuiltins.parseFloat(help[6] as string), UnityBuiltins.parseFloat(help[7] as string) );
	}
	
	//--------------------------------------------------------
	//-------------------------Audio--------------------------
	//--------------------------------------------------------
		
	public virtual void PlaySound(AudioClip clip, float volume)
	{	//All sounds are played over the object "Main:SoundObject"
		// Plays a clip on a temporary child of the sound object, destroyed after the clip's
		// length. The volume is Data.soundStrength / 15 times the factor, so a setting of 15 and
		// factor 1 give volume 1.
		GameObject go = new GameObject("Audio: " + clip.name);
		go.transform.parent=soundObject.transform;
		AudioSource src = go.AddComponent("AudioSource") as AudioSource;
		src.volume = Data.soundStrength / 15 * volume;
		src.clip = clip;
		go.transform.position = soundObject.transform.position;
		src.Play();
		Destroy(go, clip.length);
	}

	/// <summary>
	/// Same as the overload above with a volume factor of 1.
	/// </summary>
	public virtual void PlaySound(AudioClip clip)
	{	//All sounds are played over the object "Main:SoundObject"
		GameObject go = new GameObject("Audio: " + clip.name);
		go.transform.parent=soundObject.transform;
		AudioSource src = go.AddComponent("AudioSource") as AudioSource;
		src.volume = Data.soundStrength / 15;
		src.clip = clip;
		go.transform.position = soundObject.transform.position;
		src.Play();
		Destroy(go, clip.length);
	}

	/// <summary>
	/// Loads the clip from the Resources path given as argument; spaces are kept because they can
	/// be part of the path.
	/// </summary>
	public virtual void PlaySound(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
			
		aClip = Resources.Load( para ) as AudioClip;
			
		GameObject go = new GameObject("Audio: " + aClip.name);
		go.transform.parent=soundObject.transform;
		AudioSource src = go.AddComponent("AudioSource") as AudioSource;
		src.volume = Data.soundStrength / 15;
		src.clip = aClip;
		go.transform.position = soundObject.transform.position;
		src.Play();
		Destroy(go, aClip.length);
	}
				
	/// <summary>
	/// Arguments "path[,loop|false[,volume]]". The clip restarts only if it differs or the channel
	/// is silent; otherwise only loop and volume change, so running music is not cut. A single
	/// argument means loop, and the volume factor scales the music setting.
	/// </summary>
	public virtual void PlayMusic1(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		aClip = Resources.Load( temp[0] as string) as AudioClip;

		// On a restart the volume is first set back to the base level and only then scaled by an
		// optional factor.
		if(music1.clip != aClip || !music1.isPlaying)
		{
			music1.clip = aClip;
			music1.volume = Data.musicStrength / 15;
			if(temp.length == 1)
			{
				music1.loop = true;
			}
			else
			{
				print("Parameter 1: " + (temp[1]));

				if(Equals(temp[1], "loop"))
				{
					music1.loop = true;
				}
				
				else if(Equals(temp[1], "false"))
				{
					music1.loop = false;
				}

				if(temp.length>2)
				{
					music1.volume = float.Parse(temp[2] as string) * (Data.musicStrength / 15);
				}
			}
					
			music1.Play();	
		}
		else if(temp.length == 1)
		{
			// Same clip already playing: leave playback running and only update its settings.
			music1.loop = true;
		}
		else
		{
			print("Parameter 1: " + temp[1]);
					
			if(Equals(temp[1], "loop"))
			{
				music1.loop = true;
			}
				
			else if(Equals(temp[1], "false"))
			{
				music1.loop = false;
			}
					
			if(temp.length>2)
			{
				music1.volume = float.Parse(temp[2] as string) * (Data.musicStrength / 15);
			}
		}
	}

	/// <summary>
	/// Second music channel; works the same way as PlayMusic1.
	/// </summary>
	public virtual void PlayMusic2(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		aClip = Resources.Load( temp[0] as string) as AudioClip;
		
		if(music2.clip != aClip || !music2.isPlaying)
		{
			music2.clip = aClip;
			music2.volume = Data.musicStrength / 15;
			
			if(temp.length == 1)
			{
				music2.loop = true;
			}
			else
			{
				print("Parameter 1: " + temp[1]);
				
				if(Equals(temp[1], "loop"))
				{
					music2.loop = true;
				}
				
				else if(Equals(temp[1], "false"))
				{
					music2.loop = false;
				}
				
				if(temp.length>2)
				{
					music2.volume = float.Parse(temp[2] as string) * (Data.musicStrength / 15);
				}
			}
			
			music2.Play();	
		}
		else if(temp.length == 1)
		{
			music2.loop = true;
		}
		else
		{
			print("Parameter 1: " + temp[1]);
			
			if(Equals(temp[1], "loop"))
			{
				music2.loop = true;
			}
			
			else if(Equals(temp[1], "false"))
			{
				music2.loop = false;
			}
			
			if(temp.length>2)
			{
				music2.volume = float.Parse(temp[2] as string) * (Data.musicStrength / 15);
			}
		}
	}	

	/// <summary>
	/// Loads the ambience clip and plays it looping on the first ambience channel at the sound
	/// volume.
	/// </summary>
	public virtual void PlayAtmo1(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
			
		aClip = Resources.Load( para ) as AudioClip;
			
		atmo1.clip = aClip;
		atmo1.volume = Data.soundStrength / 15;
		atmo1.Play();
		atmo1.loop = true;
	}

	/// <summary>
	/// Same as PlayAtmo1 on the second ambience channel.
	/// </summary>
	public virtual void PlayAtmo2(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
			
		aClip = Resources.Load( para ) as AudioClip;
		
		atmo2.volume = Data.soundStrength / 15;
		atmo2.clip = aClip;
		atmo2.Play();
		atmo2.loop = true;
	}

	/// <summary>
	/// "1" or "2" stops that ambience channel; any other argument, including empty, stops both.
	/// </summary>
	public virtual void StopAtmo(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
						
		if(para.Trim() == "1") atmo1.Stop();
		else if(para.Trim() == "2")	atmo2.Stop();
		else
		{
			atmo1.Stop();
			atmo2.Stop();
		}
		
	}

	public virtual void StopMusic()
	{
		music1.Stop();
		music2.Stop();
	}

	/// <summary>
	/// The dispatcher passes the literal "1" or "2"; anything other than "1" stops the second
	/// channel.
	/// </summary>
	public virtual void StopMusic(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		if(para == "1")music1.Stop();
		else music2.Stop();
	}

	/// <summary>
	/// Arguments "index[,false]" set that entry of Data.GameProgressArray: false only for "false",
	/// otherwise true. The game properties are saved at once.
	/// </summary>
	public virtual void SetProgress(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
				
		string[] temp = para.Split((","[0]));
		
		if( temp.Length > 1 && temp[1] == "false" ) Data.GameProgressArray[UnityBuiltins.parseInt(temp[0])] = false;
		else Data.GameProgressArray[UnityBuiltins.parseInt(temp[0])] = true;
		
		Data.SaveGameProperties();
	}

	//AutoSave

	public virtual void AutoSave()
	{
		// Shows the autosave panel, sets the main script's autosave state to 1 and halts the
		// queue; AfterAutoSave later starts the 0.3 s timer whose action hides the panel and
		// resumes.
		MGS.autoSavePanel.SetActive(true);
		MGS.autoSaveState=1;
		Data.interpreterWork = false;
	}
	
	/// <summary>
	/// Removes the "autoSave" key from PlayerPrefs, writes the change and empties Data.autoSave.
	/// </summary>
	public virtual void DeleteAutoSave()
	{
		PlayerPrefs.DeleteKey("autoSave");
		PlayerPrefs.Save();
		
		Data.autoSave = "";
	}

	//Ratingpopup
	public virtual void Rating()
	{
		// Requests a rating prompt through MGS only when Data.askRating is set.
		print("Rating");
		if(Data.askRating)
		{
		MGS.RatingRequest();
		}
	}
	
	/// <summary>
	/// Turns the "steinkopf" child of PanelObjView by 10 degrees around y: "right" adds, any other
	/// argument subtracts.
	/// </summary>
	public virtual void ObjView(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
				
		go = GameObject.Find("PanelObjView");
		
		if(para == "right")
		{
			float angleY = go.transform.Find("steinkopf").transform.localEulerAngles.y+10;
			Vector3 angles = go.transform.Find("steinkopf").transform.localEulerAngles;
			angles.y = angleY;
			go.transform.Find("steinkopf").transform.localEulerAngles = angles;
		}
		else
		{
			float angleY = go.transform.Find("steinkopf").transform.localEulerAngles.y-10;
			Vector3 angles = go.transform.Find("steinkopf").transform.localEulerAngles;
			angles.y = angleY;
			go.transform.Find("steinkopf").transform.localEulerAngles = angles;
		}
	}
	
	public virtual void ObjViewBack()
	{
	}
	
	/// <summary>
	/// Undoes SetCam and SetCamMove by switching back to the saved camera and movement mode; only
	/// one level is saved, so a second SetCam overwrites the saved state.
	/// </summary>
	public virtual void CloseupBack()
	{
		Data.aCams[Data.curCam].enabled = false;
		Data.curCam = Data.curCamSave;
		Data.camMove = Data.camMoveSave;
		Data.aCams[Data.curCam].enabled = true;
		
	}
	
	public virtual void SetLoupes()
	{
		MGS.SetLoupe();
	}
	
	/// <summary>
	/// Saves the current camera and movement mode for CloseupBack, enables only the camera with the
	/// given index and copies its local x and y angles into Data.camRot.
	/// </summary>
	public virtual void SetCam(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Data.curCamSave = Data.curCam;
		Data.camMoveSave = Data.camMove;
		
		Data.aCams[Data.curCam].enabled = false;
		Data.curCam = UnityBuiltins.parseInt(para);
		Data.aCams[Data.curCam].enabled = true;
		
		Data.camRot.x = Data.aCams[Data.curCam].transform.localEulerAngles.x;
		Data.camRot.y = Data.aCams[Data.curCam].transform.localEulerAngles.y;
	}
	
	/// <summary>
	/// "scenerot" sets movement mode 1 and "closeup" mode 2, saving the previous mode first;
	/// anything else only logs.
	/// </summary>
	public virtual void SetCamMove(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
				
		if(para == "scenerot")
		{
			Data.camMoveSave = Data.camMove;
			Data.camMove = 1;
		}
		else if(para == "closeup")
		{
			Data.camMoveSave = Data.camMove;
			Data.camMove = 2;
		}
		else print("SetCamMove = " + para + " nicht erkannt!");
	}
	
	/// <summary>
	/// The argument still ends with ")", which is cut off. The Loading component's LoadData must
	/// finish before loadStart starts, and the inventory is deleted after that.
	/// </summary>
	public virtual IEnumerator SetRestart(string para)
	{
		para=para.Substring(0,para.Length-1);
		yield return ((Loading)GameObject.Find("Loading").GetComponent(typeof(Loading))).StartCoroutine("LoadData");
		StartCoroutine(((Loading)GameObject.Find("Loading").GetComponent(typeof(Loading))).loadStart(para));
		PanelInventory.DeleteInv();
	}
	
	/// <summary>
	/// SetIf: "if" im Interpretercode analog zum C# if,....
	/// </summary>
	/// <param name='para'>
	/// Para.
	/// </param>
	public virtual void SetIf(string para)
	{
		// The if( prefix is already removed, so only the trailing ")" is cut before evaluating;
		// the result decides whether following commands run until else or endif.
		para = para.Substring(0, para.Length-1);//Entfernt die schließende Klammer
		
		if( auswert( para ) ) orderActive = true;
		else orderActive = false;
	}
	
	
	/// <summary>
	/// Inverts the branch state, so commands after else run exactly when those after the if were
	/// skipped.
	/// </summary>
	public virtual void SetElse()
	{
		if( orderActive ) orderActive = false;
		else orderActive = true;
	}
	
	public virtual void SetEndif()
	{
		orderActive = true;
	}
	
	public virtual void SetQuit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Runs the text display as a coroutine, because loading speech from an asset bundle must
	/// yield.
	/// </summary>
	public virtual void SetText(string para)
	{
		StartCoroutine(SetPanelText(para));
	}

	/// <summary>
	/// Stores the text in Data.orderTemp without showing it.
	/// </summary>
	public virtual void SetText2 (string para)
	{						  
		Data.orderTemp = para;
	}
	
	/// <summary>
	/// Arguments "target,statement[,column]". A scene object named target is switched by statement.
	/// If target is also a non-negative number, statement is written to that column of the object
	/// row (default 3); "+n" and "-n" add to or subtract from the stored number.
	/// </summary>
	public virtual void Set(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		Array temp = para.Split(("," [0]));
		
		go = GameObject.Find( temp[0] as string );
		
		string statement = temp[1] as string;
				
		//Normale Zustände
		if( go != null) 
		{
				
			// guiShow and guiHide switch only the GUITexture; true, false, show and hide activate
			// the object and set renderer and collider: both on, both off, visible only, or
			// clickable only.
			if( statement == "guiShow" )//aktiviert die Anzeige des Images eines Nodbjektes
			{
				go.guiTexture.enabled = true;
			}
			else if( statement == "guiHide" )//deaktiviert die Anzeige des Images eines Nodbjektes
			{
				go.guiTexture.enabled = false;
			}
			else if(statement == "deactivate") go.SetActive(false);
			else if( statement == "true" ) 
			{//macht das GameObjekt Sichtbar & Klickbar
				go.SetActive(true);
				
				go.gameObject.renderer.enabled = true;
				go.gameObject.collider.enabled = true;
			}
			else if( statement == "false" ) 
			{//macht das Gameobject unsichtbar & nicht klickbar
				go.SetActive(true);
				
				go.gameObject.renderer.enabled = false;
				go.gameObject.collider.enabled = false;
			}
			else if( statement == "show" ) 
			{//macht das Gameobject nur sichtbar
				go.SetActive(true);
				
				go.gameObject.renderer.enabled = true;
				go.gameObject.collider.enabled = false;
			}
			else if( statement == "hide" ) 
			{//macht das Gameobject nur unsichtbar
				go.SetActive(true);
				
				go.gameObject.renderer.enabled = false;
				go.gameObject.collider.enabled = true;

			}
		}

		int z = 3;

		
		// System.Convert throws on a non-numeric third argument, so only a plain column number may
		// follow.
		if( temp.length > 2 ) z = System.Convert.ToInt32(temp[2]);
		
		int x  = UnityBuiltins.parseInt( temp[0] as string);
		
		if( x > -1 )
		{
			int y = 0;
			
			// Example: column 3 of object 12 holds "4", set(12,+2) stores "6" and set(12,-1) then
			// stores "5". The statement must not be empty.
			if( Equals(statement.Substring(0, 1), "+") )
			{//Levelcounter +1
				statement = statement.Substring(1, statement.Length -1);
				y = UnityBuiltins.parseInt(Data.aObj[x,z]) + UnityBuiltins.parseInt(statement);
				
				Data.aObj[x,z] = y.ToString();
			}
			else if( Equals(statement.Substring(0, 1), "-") )
			{//Levelcounter -1
				statement = statement.Substring(1, statement.Length -1);
				y = UnityBuiltins.parseInt(Data.aObj[x,z]) - UnityBuiltins.parseInt(statement);
				
				Data.aObj[x,z] = y.ToString();
			}
			else Data.aObj[x,z] = statement;
		}
	}

	/// <summary>
	/// Arguments "scene[,false]"; the whole cleaned text, including the second part, goes to the
	/// loader. The queue is cleared and execution switched off, and inLoadScene keeps SetOrder from
	/// ending the cutscene and unblocking input during the load.
	/// </summary>
	public virtual void LoadScene(string para)
	{
		Loading loading = (Loading) GameObject.Find("Loading").GetComponent(typeof( Loading ));

		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
							
		help = para.Split(("," [0]));
				
		inLoadScene = true;
		orderThatBlocksInv = true;
		Data.sync=false;
		
		//Fix für Touchbuttons werden noch angezeigt
		if(MGS.touchButtonsSet)MGS.hideTouchButtons();

		aOrder.Clear();//Orders leeren
		orderActive = false;
		// A second argument "false" sets Data.setPlayerPosition.
		if( help.length > 1 && Equals(help[1], "false") ) 
		{//speichert die derzeitige Position des Spielers in der Scene 
			Data.setPlayerPosition = true;
		}

		// Clearing the animation and speech timers prevents their actions from running in the next
		// scene.
		timer1=-1;
		timer2=-1;							
		timer3=-1;
		MGS.BlockPlayerInput(true);
		MGS.pauseButton.SetActive(false);
		MGS.playButton.SetActive(false);

		MGS.SceneFadeOut();
		loading.SetLoadTimer( para );
		
		PanelInventory.HideLoupes();
	}
	
	/// <summary>
	/// Runs a combination result: removes the two objects named in the order header, then adds the
	/// result object unless it is negative and redraws the inventory.
	/// </summary>
	public virtual void NewObj(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		PanelInventory.SubObj( index );
		PanelInventory.SubObj( indUnder );
		int returner = UnityBuiltins.parseInt(para);
		
		if( returner > -1 )
		{
			PanelInventory.AddObj(returner);
			PanelInventory.SetInv();
		}
	}
	
	/// <summary>
	/// Removes the object with the given index from the inventory; negative numbers do nothing.
	/// </summary>
	public virtual void SubInv(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");

		int returner = UnityBuiltins.parseInt( para );
		
		if( returner > -1 ) PanelInventory.SubObj( returner );
	}
	
	/// <summary>
	/// Forms: "n" adds object n; "n,false" calls AddObj with false; "n,pos" adds n at the given
	/// position. Negative indices are skipped only in the two-argument forms.
	/// </summary>
	public virtual void AddInv(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		help = para.Split((","[0]));
		
		if( help.length == 1 )		//"2" evtl. mit Index oder false
		{
			int returner = UnityBuiltins.parseInt(help[0] as string);
			PanelInventory.AddObj(returner);
		}
		else
		{
			int returner = UnityBuiltins.parseInt( help[0] as string );
			
			if( Equals(help[1], "false") ) 
			{
				if( returner > -1 ) PanelInventory.AddObj(returner , false);
			}
			else if( returner > -1 ) PanelInventory.AddObj(returner , UnityBuiltins.parseInt(help[1] as string ));
		}
	}
		
	/// <summary>
	/// Arguments "object,position": removes the object and adds it again at the new position,
	/// passing false to AddObj.
	/// </summary>
	public virtual void SwitchInv(string para)
	{
		help = para.Split((")"[0]));
				
		para = help.join("");
		
		help = para.Split((" "[0]));
		
		para = help.join("");
		
		help = para.Split((","[0]));
		
			PanelInventory.SubObj( UnityBuiltins.parseInt( help[0] as string ) );
			PanelInventory.AddObj( UnityBuiltins.parseInt( help[0] as string ), UnityBuiltins.parseInt( help[1] as string ), false);
	}
			
	/// <summary>
	/// An empty argument clears the inventory through ClearInvReal; a number is passed to its
	/// one-argument overload.
	/// </summary>
	public virtual void ClearInv(string para)
	{
		
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		
		if( para == "" )
		{
			PanelInventory.ClearInvReal();
		}
		else 
		{
			PanelInventory.ClearInvReal( UnityBuiltins.parseInt(para) );
		}
	}
	
	public virtual void SetVar(string para)
	{
	}
		
	public virtual void KillObj(string para)
	{
	}
	
	/// <summary>
	/// Arguments "a,b" copy column 3 of row b into column 6 of row a.
	/// </summary>
	public virtual void SetTooltip(string para)//Tooltip im objekt so einstellen, das es aus teil 2 im string genommen wird
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array tooltip = para.Split((","[0]));
		
		Data.aObj[UnityBuiltins.parseInt(tooltip[0] as string),6] = Data.aObj[UnityBuiltins.parseInt(tooltip[1] as string),3];
    }
		
	//--------------------------------------------------
	//-------------OrderLogik---------------------------
	//--------------------------------------------------
	
	public virtual bool undOder(string s)
	{
		// Evaluates one condition with a single kind of operator. If "&&" occurs, every part must
		// be true; otherwise with "||" at least one part. Parts of these two forms are read only
		// as boolean terms, not comparisons. Otherwise the first of ==, !=, > and < that splits
		// the text into exactly two parts is used, and anything else is a single boolean term.
		bool und = false;
		
		Array aUnd;
		
		int zaehler=0;
		
		aUnd = s.Split( new string[]{"&&"}, System.StringSplitOptions.None );
		
		if( aUnd.length > 1)//Ist UND!!!
		{//Hat das UND drin
			for(int i=0; i < aUnd.length; i++)
			{
				if(varWertBool(aUnd[i] as string))//wenn var_wert bool vorhanden, wird i um 1 erhöht
				{
					zaehler += 1;
				}
			}
			if( aUnd.length == zaehler )
					//wenn zählung der vorhandenen = i, wird falg true
			{
				und = true;
			}
			else
			{
				und = false;
			}
		}
		
		else//Routine für ODER
		{
			aUnd = s.Split( new string[]{"||"}, System.StringSplitOptions.None );
			
			if( aUnd.length > 1 )
			{
				for(int i = 0; i < aUnd.length; i++)
				{
					if(varWertBool(aUnd[i] as string))	zaehler += 1;
				}
				
				if( zaehler > 0 )
				{
					und = true;
				}
				else
				{
					und = false;
				}
			}
			
			else //Wenn kein UND/ODER vorhanden
			{
				aUnd = s.Split( new string[]{"=="}, System.StringSplitOptions.None );
				
				if( aUnd.length == 2)
				{
					// Example: "12==open" is true when column 3 of object 12 holds "open"; the
					// right side is compared as literal text.
					if(varWertString(aUnd[0] as string) == (aUnd[1] as string))	und = true;
				}
				else
				{
					aUnd = s.Split( new string[]{"!="}, System.StringSplitOptions.None );//wenn weder UND, ODER, noch 2 Vars vorhanden, wird das hier geprüft
					
					if( aUnd.length == 2 )//Wenn Vars nicht gleich
					{
						if(varWertString(aUnd[0] as string) != (aUnd[1] as string))	und = true;
					}
					else
					{
				// > and < compare the stored number of the left object with the literal number on
				// the right, e.g. "7>2" is true when object 7 holds 3.
				aUnd = s.Split( (">"[0]) );
						
						if( aUnd.length == 2 )	//Wenn größer
						{
							if(varWertInt(aUnd[0] as string) > UnityBuiltins.parseInt(aUnd[1] as string))	und = true;
						}
						
						else
						{
							aUnd = s.Split( ("<"[0]) );
							
							if( aUnd.length == 2 )	//Wenn kleiner
							{
								if(varWertInt(aUnd[0] as string) < UnityBuiltins.parseInt(aUnd[1] as string))	und = true;
							}
							
							else	
							{
								if(varWertBool(aUnd[0] as string))	und = true;
							}
						}
					}
				}
			}
		}
		return und;
	}
	
	/// <summary>
	/// Reads column 3 of the object whose index is s; a negative index gives an empty string.
	/// </summary>
	public virtual string varWertString(string s)
	{
		string ret = "";
		
		int x = UnityBuiltins.parseInt(s);
		
		if( x > -1 ) ret = Data.aObj[x, 3];
		
		
		return ret;
	}
	
	/// <summary>
	/// Reads column 3 of object s as a number; a negative index gives 0.
	/// </summary>
	public virtual int varWertInt(string s)
	{
		int ret = 0;
		int x = UnityBuiltins.parseInt(s);
		
		if( x > -1 ) ret = UnityBuiltins.parseInt(Data.aObj[x, 3]);
		
		
		return ret;
	}
	
	/// <summary>
	/// Evaluates one boolean term: a literal true or false, or an object index whose column 3 holds
	/// "true". One leading "!" inverts the result; s must not be empty.
	/// </summary>
	public virtual bool varWertBool(string s)
	{
		bool ret = false;
		bool negation = false;
		
		if( Equals(s.Substring(0, 1), "!") ) 
		{
			s = s.Substring(1, s.Length-1);
			negation = true;			//Setzt Negierung auf True, wenn ! da ist, wird später dann negiert
		}
		
		// After one "!" has been removed, "!true" and "!false" are the values of "!!true" and
		// "!!false", which come out false and true.
		if( Equals( s, "true" ) ) ret =  !negation;
		else if( Equals( s, "false" ) ) ret =  negation;
		else if( Equals( s, "!true" ) ) ret =  false;
		else if( Equals( s, "!false" ) ) ret =  true;
		else
		{
			int x = UnityBuiltins.parseInt(s);
			
			if( x > -1 ) 
			{//else ret bleibt false
				// Example: "!12" with column 3 of object 12 holding "true" is false; any other
				// stored value makes it true.
				if( Equals(Data.aObj[x, 3], "true" ) ) if( !negation ) ret =  true;
                    				else ret =  false;
								else if( !negation ) ret =  false;
                    				else ret =  true;
			} 
		}
		return ret;
	}
	
	/// <summary>
	/// Shows a text line, optionally with speech. The text is an Data.aText index or literal, in
	/// the form "text[|clip/speaker…[|s]]". The queue stays halted and input blocked until timer2
	/// ends through TimerAction2.
	/// </summary>
	public virtual IEnumerator SetPanelText(string para)
	{
		Data.interpreterWork = false;
		MGS.BlockPlayerInput(true);
		
		int i = 0;

		if( int.TryParse( para, out i ) ) para = Data.aText[i];
		
		// Field 0 is the shown text, field 1 names the speech clip and starts with the speaker key
		// before a "/", and field 2 "s" plays the speaker's talking animation.
		Array help = para.Split(("|"[0]));
		
		string seqText = "";
		string seqText1 = "";
		string seqText2 = "";
		
		
		string[] sequence = (help[0] as string).Split((" "[0]));

		if(Data.subtitles)
		{
			// Word wrap: words are added to the GUIText one at a time and its width is measured.
			// Once a line is wider than a 4:3 area of the screen height, the previous line is
			// closed with a line break and the current word starts the next line.
			for(int i1 = 0; i1 < sequence.Length; i1++)
			{
				seqText = seqText + (sequence[i1] + " ");
				goText.guiText.text = seqText;
				
				rect       = goText.guiText.GetScreenRect();

				if (rect.width > (Screen.height*(4f/3f)))
				{
				seqText1 = seqText1 + seqText2 + '\n';
				seqText = sequence[i1]+ " ";
				}
					
				seqText2 = seqText;
			}

			// Appends the last unfinished line after the loop.
			seqText1 = seqText1 + seqText2;
	    }
		
		else
		{
			goText.guiText.text = "";
			MGS.SetPanelText("");
		}
		
		if(help.length > 1) 
		{
			Array temp = ((help[1] as string).Split(("/" [0])));
			
			//Attribute vom aktuellen Character einlesen
			string scid = (string) temp[0];
			
			var speakerColors = GameObject.Find("Main").GetComponent(typeof(SpeakerColors)) as SpeakerColors;
			var c = speakerColors.tempSpeakerTable;
			
			PanelInventory.hideInventory();
			
			((DialogSystem)MGS.dialogSystem.GetComponent(typeof(DialogSystem))).Hide();
			
			// With a speech language set, the clip is loaded from Resources or, when that language
			// comes from an asset bundle, loaded asynchronously while the coroutine waits.
			if( !Equals( LocalizationManager.locaManager.IsNone("speech"), true ) )
			{
				if( LocalizationManager.locaManager.GetContentViaBundle("speech") == false )
				{
					aClip = Resources.Load("Localization/" + LocalizationManager.locaManager.GetContentPath("speech") + "/speech/" + (help[1] as string) ) as AudioClip;
				}
				else
				{
					AssetBundleRequest TempRequest = LocalizationManager.locaManager.GetAssetBundle("speech").LoadAsync((help[1] as string), typeof(AudioClip));
					yield return TempRequest;
					aClip = TempRequest.asset as AudioClip;
				}
			}
			else
			{
				aClip = null;
			}
			
			// The subtitle with the speaker's display name is shown only for three-part lines;
			// unknown speakers get an empty name.
			if( help.length > 2 )
			{

				if(Data.subtitles)
				{
					PanelInventory.hideInventory();
					MGS.SetPanelText(seqText1, c.ContainsKey(scid) ? (c[scid] as Character).displayName : string.Empty);
				}
				((DialogSystem)MGS.dialogSystem.GetComponent(typeof(DialogSystem))).Hide();
				
				print(help[2]);	
				
				if( Equals(help[2], "s") )//Bei "c" wird nichts an der Sprecherszene verändert
				{
					print(scid + " spricht!");
					goText.guiText.fontStyle = FontStyle.Normal;
					
					if( c.ContainsKey(scid) )
					{
						print(scid);
						speakingCharacter = null;
						
						// A unity name starting with "!" marks a speaker without animation;
						// otherwise the talking animation is played if the object exists and has
						// one.
						if( ((c[scid] as Character).unityName).Substring(0,1) != "!" )//"!" = Nicht animierter Sprecher
						{
							print((c[scid] as Character).unityName);
							speakingCharacter = GameObject.Find((c[scid] as Character).unityName);
							
							if( speakingCharacter != null )
								{
								if (((SetCharacterAnimations)speakingCharacter.GetComponent(typeof(SetCharacterAnimations))).speakingAnimation != "")
								{
								print(speakingCharacter.animation[((SetCharacterAnimations)speakingCharacter.GetComponent(typeof(SetCharacterAnimations))).speakingAnimation].layer.ToString());
								} 
									print("gefunden");
									if( ((SetCharacterAnimations)speakingCharacter.GetComponent(typeof(SetCharacterAnimations))).speakingAnimation.Trim() != "" )
									{
										print((c[scid] as Character).unityName);
										speakingCharacter.animation.Play(((SetCharacterAnimations)speakingCharacter.GetComponent(typeof(SetCharacterAnimations))).speakingAnimation );
										
									}
								} 
						}
					}
				}      
			}
			
			// Speech duration sets the display time; without a clip the time is derived from the
			// text length.
			if (aClip!=null)
			{
				aSource.clip = aClip;
				aSource.Play();
				timer2 = aClip.length;
				print("timer2: " + aClip.length);
			}
			else
			{
				print((help[1] as string) + " nicht gefunden!");
				timer2 = TextTime(help[0] as string);
				print("timer2: " + TextTime(help[0] as string));
			}
		}
		else
		{
			timer2 = TextTime(help[0] as string);
			print("timer2: " + TextTime(help[0] as string));
		}
	}
	
	/// <summary>
	/// true pauses speech and remembers whether it was playing; false restarts it only if it was
	/// paused this way.
	/// </summary>
	public virtual void Pause(bool power)
	{
		if( power ) 
		{
			if( aSource.isPlaying )
			{
				aSource.Pause();
				speechWasActive = true;
			}
			else speechWasActive = false;
		}
		else
		{
			if( speechWasActive ) aSource.Play();
		}
	}
	
	/// <summary>
	/// 0.05 s per character: a 40-character line stays 2 s.
	/// </summary>
	public virtual float TextTime(string para)
	{
		return para.Length * 0.05f;
	}
	
	/// <summary>
	/// Stops any pending text time and lets SetOrder continue with the queue at once.
	/// </summary>
	public virtual void ResetOrder()
	{
		Data.interpreterWork = true;
		timer2 = -1;
		
		SetOrder();
	}
	
	/// <summary>
	/// Clears the shown text in MGS, then resumes the queue like ResetOrder.
	/// </summary>
	public virtual void ResetPanelText()
	{
		MGS.ResetPanelText();
		
		Data.interpreterWork = true;
		timer2 = -1;
		
		SetOrder();
	}
	
	/// <summary>
	/// Ends a wait; input is released only outside a cutscene, because otherwise SetOrder releases
	/// it when the queue ends.
	/// </summary>
	public virtual void WaitTimerAction()
	{
		Data.interpreterWork = true;

		if(!cutscene) MGS.BlockPlayerInput(false);
	}
	
	/// <summary>
	/// Applies the stored volume settings to all six channels, e.g. after the options change; a
	/// setting of 15 gives volume 1.
	/// </summary>
	public virtual void loadSoundOptions()
	{
		aSource.volume		= Data.soundStrength / 15;
		music1.volume			= Data.musicStrength / 15;
		music2.volume			= Data.musicStrength / 15;
		atmo1.volume			= Data.soundStrength / 15;
		atmo2.volume			= Data.soundStrength / 15;
		videoSound.volume 	= Data.soundStrength / 15;
	}
	
	/// <summary>
	/// Called once the autosave is done; 0.3 s later TimerAction2 hides the autosave panel and
	/// resumes the queue.
	/// </summary>
	public virtual void AfterAutoSave()
	{
		timer2 = 0.3f;
	}

	/// <summary>
	/// Sends the first argument as a content request when the manager stored in CData exists;
	/// otherwise nothing happens.
	/// </summary>
	public virtual void Upsight(string para)
	{
		help = para.Split((")"[0]));
		para = help.join("");
		
		help = para.Split((" "[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		if(CData.upsightManager != null)
		{
			CData.upsightManager.SendContentRequest((string) temp[0]);
		}
	}

	/// <summary>
	/// Resumes the queue only when no speech or text timer is running, so text is not cut short.
	/// </summary>
	public virtual void ResetInterpreterWork()
	{
		if(timer2<=0){
			Data.interpreterWork = true;
		}
	}
	
	/// <summary>
	/// Resumes the queue unconditionally; the argument is not read.
	/// </summary>
	public virtual void ResetInterpreterWork(bool force)
	{
		Data.interpreterWork=true;
		print("lol2");
	}


	//Timer für tastaturgestützte Rätsel
	public virtual void startTimer(string para)
	{
		// Arguments "name,value": marks timers as active and pushes the name and value onto
		// Data.timerName and Data.timer.
		help = para.Split((")"[0]));
		para = help.join("");
		
		Array temp = para.Split((","[0]));
		
		Data.timersActive = true;
		
		Data.timerName.Push( temp[0] );
		Data.timer.Push( temp[1] );
	}
	
	/// <summary>
	/// Only sets Data.wantsToMenu; the switch to the menu is left to whatever reads that flag.
	/// </summary>
	public virtual void gameFinished()
	{
		Data.wantsToMenu = true;
	}
	
	public virtual void Main(){}
}
