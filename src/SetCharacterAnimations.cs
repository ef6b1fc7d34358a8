using UnityEngine;
using System.Collections;

[System.Serializable]
public class SetCharacterAnimations : MonoBehaviour
{
	public string aniDirectory;
	public string[] additiveAnimationNames;
	public string[] sameLayerAnimationNames;
	public string speakingAnimation;
	public string speakEndAnimation;
	public Transform[] speakingBones;
	public string idleAnimation;
	public string[] loopingAnimations;
	public string playingAnimation = string.Empty;
	
	public bool stopped;
	public bool @extern;
	
	public string text;
	
	public GameObject debugText;
	/// <summary>
	/// An x of -101010 means no pending rotation; Idle tests it and IdleImmediate resets it.
	/// </summary>
	public Vector3 nextRotation = new Vector3(-101010, 0, 0);
	
	public int loupeYOffset = 100;
	
	public virtual  void  Awake (){
		if (this.gameObject.collider == null) {
			this.gameObject.AddComponent(typeof(BoxCollider));		//Needed for interactable flag
			this.gameObject.collider.enabled = false;
		}
		
		if (this.gameObject.renderer == null) {
			this.gameObject.AddComponent(typeof(MeshRenderer));
		}
		
		var isAdditiveAni = false;
		var actLayer = 1;										
		var layerStart = 0;
		
		// Each additive clip gets its own layer counting up from 1 in the order found, so two
		// additive clips get layers 1 and 2; all other clips share layer 0.
		foreach (AnimationState state in this.gameObject.animation) { 		//Set Layer for all Animations                                                                     										
			isAdditiveAni = false;
			for (var i = 0; i < additiveAnimationNames.Length; i++) {
				if (state.name == additiveAnimationNames[i]) {
					state.blendMode = AnimationBlendMode.Additive;
					state.layer = actLayer;
					state.weight = 1;
					actLayer = actLayer + 1;
					isAdditiveAni = true;
					break;
				}
			}			
			if (!isAdditiveAni) {
				state.layer = layerStart;
				state.weight = 1;
			}
		    
		    foreach (string loopingAnimationName in loopingAnimations)
		    {
		    	if(state.name == loopingAnimationName)
					this.gameObject.animation[loopingAnimationName].wrapMode = WrapMode.Loop;
		    }
		    
		    // An empty or blank idle name sets @extern, which turns off the automatic return to
		    // idle in Update; with no animation states this never runs.
		    if(idleAnimation.Trim() == string.Empty)
		    	@extern = true;
		}		
		
		//
		// Setting Animations that are active during speaking
		//
		foreach (Transform bone in speakingBones) {
			// Both speaking clips must exist whenever speakingBones is non-empty, because the
			// indexer result is used unchecked.
			this.gameObject.animation[speakingAnimation].AddMixingTransform(bone);
			this.gameObject.animation[speakEndAnimation].AddMixingTransform(bone);
		}
		
		if(speakingAnimation != string.Empty) {
			this.gameObject.animation[speakingAnimation].blendMode = AnimationBlendMode.Blend;
			this.gameObject.animation[speakingAnimation].wrapMode = WrapMode.Loop;
			// Layer 99 sits above every layer assigned above, so speaking takes priority on the
			// mixed bones.
			this.gameObject.animation[speakingAnimation].layer = 99;
			
			this.gameObject.animation[speakEndAnimation].blendMode = AnimationBlendMode.Blend;
			this.gameObject.animation[speakEndAnimation].wrapMode = WrapMode.Loop;
			this.gameObject.animation[speakEndAnimation].layer = 99;
		}
		
		if(this.gameObject.animation.playAutomatically && this.gameObject.animation.clip != null)
			playingAnimation = this.gameObject.animation.clip.name; //Attention.. Just works if only one animation is played automatically..
	}
	
	
	//
	// Comments see Idle()
	//
	public virtual  void  Update (){		
		// Switches to idle 0.2 s before a non-looping clip ends, matching the 0.2 s crossfade,
		// unless stopped or @extern is set.
		if((this.gameObject.animation.IsPlaying(playingAnimation) && this.gameObject.animation[playingAnimation].time > (this.gameObject.animation[playingAnimation].length - 0.2f) ) && !@extern && !stopped && this.gameObject.animation[playingAnimation].wrapMode != WrapMode.Loop) 
		{	
			TestForAnimation(idleAnimation);
			print(idleAnimation);
        	SetPlayingAnimation(idleAnimation);
        	this.gameObject.animation[idleAnimation].wrapMode = WrapMode.Loop;        		
        	this.gameObject.animation.CrossFade(idleAnimation, 0.2f); 
		} 
		
		if (debugText != null) {
			debugText.guiText.text = string.Empty;
			if (this.gameObject.animation.IsPlaying (speakingAnimation))
				debugText.guiText.text = "On " + this.gameObject.animation [speakingAnimation].weight;
			else
				debugText.guiText.text = "Off ";

			if (this.gameObject.animation.IsPlaying (speakEndAnimation))
				debugText.guiText.text = debugText.guiText.text + "   On " + this.gameObject.animation [speakEndAnimation].weight;
			else
				debugText.guiText.text = debugText.guiText.text + "   Off ";
		}
	}
	
	/// <summary>
	/// If no idle animation is playing, plays next idle animation
	/// </summary>
	public virtual  void  Idle (  ){
		StartCoroutine(Idle(false));
	}
	
	/// <summary>
	/// If no idle animation is playing, plays next idle animation
	/// </summary>
	/// <returns>
	/// The idle.
	/// </returns>
	/// <param name='over'>
	/// Determines state that Idle can start even if stopped. E.g. Animation that end DialogState
	/// </param>
	public virtual  IEnumerator  Idle ( bool over  ){
		if ((!stopped || over)) {
			// Only a non-looping current clip is replaced, so an idle that is already looping is
			// not restarted.
			if (this.gameObject.animation[playingAnimation].wrapMode != WrapMode.Loop){
				if(nextRotation.x != -101010){ 		//is set
					yield return StartCoroutine("IdleImmediate");
				} else {
					TestForAnimation(idleAnimation);
					print(idleAnimation);
					SetPlayingAnimation(idleAnimation);
					this.gameObject.animation[idleAnimation].wrapMode = WrapMode.Loop;        		
					this.gameObject.animation.CrossFade(idleAnimation, 0.2f); 
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the idle animation, even if one is already playing
	/// </summary>
	/// <param name='over'>
	/// Determines state that Idle can start even if stopped. E.g. Animation that end DialogState
	/// </param>
	public virtual  void  Idle ( bool over , bool force  ){
		if ((!stopped || over)) {
			TestForAnimation(idleAnimation);
			print(idleAnimation);
			SetPlayingAnimation(idleAnimation);
			this.gameObject.animation[idleAnimation].wrapMode = WrapMode.Loop;        		
			this.gameObject.animation.CrossFade(idleAnimation, 0.2f); 
		}
	}
	
	//plays the idle immediately (without fadein which is needed to prevent confusing transitions between two idle animations)
	public virtual  void  IdleImmediate (){
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localEulerAngles = nextRotation;
		// Resetting the marker makes the stored rotation apply only once.
		nextRotation = new Vector3(-101010, 0, 0);
		TestForAnimation(idleAnimation);
		print(idleAnimation);
		SetPlayingAnimation(idleAnimation);
		this.gameObject.animation[idleAnimation].wrapMode = WrapMode.Loop;        
		this.gameObject.animation.Play(idleAnimation);
	}
	
	public virtual  void  SetIdle (  string name ){
		idleAnimation = name;
		TestForAnimation(idleAnimation);
       	this.gameObject.animation[idleAnimation].wrapMode = WrapMode.Loop;      
	}
	
	//cares for not playing additive animations (which always have to play)!
	public virtual  void  SetPlayingAnimation (  string animationName ){
		// Only layer 0 clips are recorded, so additive or speaking clips never become
		// playingAnimation or trigger the end-of-clip switch in Update.
		if (this.gameObject.animation[animationName].layer == 0)
			playingAnimation = animationName;
	}
	
	public virtual  void  TestForAnimation (  string name ){
		var currentAnimation = this.animation.GetClip(name);
		if (currentAnimation == null) {
			print (("CharacterAnimations/" + aniDirectory) + "/" + (name));
			// With aniDirectory "Hero" and name "walk" this loads
			// "CharacterAnimations/Hero/Hero@walk"; that resource must exist and hold a clip with
			// that name.
			GameObject clipObj = (GameObject)Resources.Load("CharacterAnimations/" + aniDirectory + "/" + aniDirectory + "@" + name);
			currentAnimation = clipObj.animation.GetClip(name);
			this.animation.AddClip(currentAnimation, name);
		}
	}
	
	public virtual void Main(){}
}
