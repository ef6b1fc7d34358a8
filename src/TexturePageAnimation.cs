/*
 * Steps a material's main texture offset through a grid of frames on one sheet. Awake derives the
 * per-frame offset steps and, when backwards is set, starts from the last frame. Update counts a
 * timer down from duration; at zero it shows activeFrame, moves it by step and wraps at either
 * end. SetFrame, SetToFirstFrame and SetToLastFrame place a frame directly without touching the
 * timer.
 */
using UnityEngine;

[System.Serializable]
public class TexturePageAnimation : MonoBehaviour
{
	public int activeFrame;
	public int frameCount;
	
	public int framesInX;
	public int framesInY;
	
	/// <summary>
	/// Position of current frame starting with 0.
	/// </summary>
	public int framePosX;
	public int framePosY;
	
	public float OffsetStepX;
	public float OffsetStepY;
	
	public float DefaultOffsetX;
	public float DefaultOffsetY;
	
	public bool startAnimation = true;
	public bool nextFrame =false;
	
	public int timer = 0;
	
	public bool YDirection = false;
	
	public int duration = 1;
	
	public bool loop = true;
	
	public bool startInterpreterOnEnd = false;
	
	public bool backwards;
	
	private int step = 1;
	private int start = 0;
	
	public virtual  void  Awake (){
		activeFrame = 0;
		
		OffsetStepX = 1f/framesInX;
		OffsetStepY = 1f/framesInY;
		// A timer of -1 means idle; frames only advance after startAnimation loads duration into
		// the timer.
		timer = -1;
		
		if(backwards) {
			start = frameCount - 1;
			step = -1;
			activeFrame = start;
		}
	}
	
	public virtual void Update (){
		if(startAnimation){
			timer = duration;
			startAnimation = false;
		}
		
		// Subtracting deltaTime and then truncating to an int drops the timer by one per update,
		// for example (int)(1 - 0.016) = 0, so duration counts updates rather than seconds.
		if(timer > 0)
			timer = (int)(timer - Time.deltaTime);
		else if (timer > -1){
			timer = -1;
			nextFrame = true;
		}
		
		if(nextFrame){
			if (YDirection){
				// In column-major order frames fill each column first, for example framesInY 4 and
				// activeFrame 6 give column 1, row 2.
				framePosX = (int)Mathf.Floor(activeFrame / framesInY);	
				framePosY = activeFrame % framesInY;
			} else {
				framePosX = activeFrame % framesInX;	
				framePosY = (int)Mathf.Floor(activeFrame / framesInX);
			}
			
			// Rows count down from the top: V is minus one step per row plus one, for example 4
			// rows and row 0 give -0.25, then the default offsets are added.
			this.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(OffsetStepX * framePosX + DefaultOffsetX, -OffsetStepY  * (framePosY + 1) + DefaultOffsetY));
			activeFrame += step;
			
			nextFrame = false;
			
			timer = duration;
			
			// Past either end the frame returns to start. The interpreter flag fires only once,
			// and a non-looping animation goes idle with timer -1.
			if(activeFrame > (frameCount - 1) || activeFrame < 0){
				activeFrame = start;
				
				if (startInterpreterOnEnd){
					Data.interpreterWork = true;
					startInterpreterOnEnd = false;
				}
				
				if(loop)
					timer = duration;
				else
					timer = -1;
			}
		}
	}
	
	public virtual  void  SetFrame (  int frame  ){
		activeFrame = frame;
		
		if (YDirection){
			framePosX = (int)Mathf.Floor(activeFrame / framesInY);	
			framePosY = activeFrame % framesInY;
		} else {
			framePosX = activeFrame % framesInX;	
			framePosY = (int)Mathf.Floor(activeFrame / framesInX);
		}
		
		this.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(OffsetStepX * framePosX + DefaultOffsetX, -OffsetStepY  * (framePosY + 1) + DefaultOffsetY));
	}

	public virtual  void  SetToLastFrame (){
		activeFrame = frameCount - 1;
		
		if (YDirection){
			framePosX = (int)Mathf.Floor(activeFrame / framesInY);	
			framePosY = activeFrame % framesInY;
		} else {
			framePosX = activeFrame % framesInX;	
			framePosY = (int)Mathf.Floor(activeFrame / framesInX);
		}
		
		this.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(OffsetStepX * framePosX + DefaultOffsetX, -OffsetStepY  * (framePosY + 1) + DefaultOffsetY));
	}
	
	public virtual  void  SetToFirstFrame (){
		activeFrame = 0;
		
		if (YDirection){
			framePosX = (int)Mathf.Floor(activeFrame / framesInY);	
			framePosY = activeFrame % framesInY;
		} else {
			framePosX = activeFrame % framesInX;	
			framePosY = (int)Mathf.Floor(activeFrame / framesInX);
		}
		
		this.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(OffsetStepX * framePosX + DefaultOffsetX, -OffsetStepY  * (framePosY + 1) + DefaultOffsetY));
	}
	
	public virtual void Main(){}
}
