/*
 * Shows timed subtitles over a video while Data.subtitles and Data.videoSubtitlesShowing are both
 * set. The '$'-separated texts are split once. Each step then reads a start time and a duration in
 * milliseconds from Data.subtitlesTimes and wraps that step's text to the screen width. The text
 * appears once the video's run time reaches the start. The main text is copied to eight shadow
 * objects, and turning subtitles off resets step, timers and flags so the next video starts at its
 * first cue.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Video subtitles.
/// </summary>
public class VideoSubtitles : MonoBehaviour {

	public GameObject nameSubtitle;
	public GameObject nameShadowLeftU;
	public GameObject nameShadowLeftO;
	public GameObject nameShadowRightO;
	public GameObject nameShadowRightU;
	public GameObject textSubtitle;
	public GameObject textShadowLeftU;
	public GameObject textShadowLeftO;
	public GameObject textShadowRightO;
	public GameObject textShadowRightU;

	public string[] names;
	public string[] texts;
	public string gutString = string.Empty;
	public float times = 0;
	public bool loaded;
	public bool updated;
	public bool showText;
	public float videoRunTime;
	public float time = -1;
	public int step = 0;

	public MainGameScript MGS;

	// Use this for initialization
	public virtual void Awake () {
        loaded = false;
		MGS = GameObject.Find("Main").GetComponent(typeof(MainGameScript)) as MainGameScript;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(Data.subtitles && Data.videoSubtitlesShowing){
			if(!loaded){

                names = Data.subtitlesNames.Split("$"[0]);
                texts = Data.subtitlesTexts.Split("$"[0]);

                loaded = true;
            }
            // Each cue loads once, guarded by updated, which is cleared again only when the step
            // advances.
            if(!updated && step < texts.Length){
                print("step:" + step);
                // Times are in milliseconds: "2500" becomes 2.5 seconds.
                times = float.Parse(Data.subtitlesTimes[step,0])/1000;
                getTime();
                updated = true;



                formatText(texts[step]);
            }

            // Run time and remaining display time both pause with the video, and the display time
            // only drains while the text is shown.
            if(!MGS.videoIsPaused){
                if(showText) time -= Time.deltaTime;
                videoRunTime += Time.deltaTime;
            }


            // Example: a cue starting at 2.5 s with duration 3 s is visible from 2.5 s to 5.5 s of
            // run time. After the last cue the step stops advancing and time stays below zero, so
            // showText is turned off again in the same frame and nothing more is shown.
            if(times <= videoRunTime) showText = true;
						if(time < 0){
                if(step < (texts.Length-1)){
                    step++;
                    updated = false;
                }
                showText = false;
                resetText();
            }

            if(showText){
                // Whitespace-only text clears both lines instead of showing blanks.
                if(gutString.Trim() == string.Empty){
                    nameSubtitle.guiText.text = string.Empty;
                    textSubtitle.guiText.text = string.Empty;
                }
                else
                {
                    nameSubtitle.guiText.text = string.Empty;
                    textSubtitle.guiText.text = gutString;
                }

                nameShadowLeftO.guiText.text = nameSubtitle.guiText.text;
                nameShadowRightO.guiText.text = nameSubtitle.guiText.text;

                textShadowLeftO.guiText.text = textSubtitle.guiText.text;
                textShadowRightO.guiText.text = textSubtitle.guiText.text;

                nameShadowLeftU.guiText.text = nameSubtitle.guiText.text;
                nameShadowRightU.guiText.text = nameSubtitle.guiText.text;

                textShadowLeftU.guiText.text = textSubtitle.guiText.text;
                textShadowRightU.guiText.text = textSubtitle.guiText.text;
            }
            else
            {
                nameSubtitle.guiText.text  = string.Empty;
                textSubtitle.guiText.text = string.Empty;

                nameShadowLeftO.guiText.text = string.Empty;
                nameShadowRightO.guiText.text = string.Empty;

                textShadowLeftO.guiText.text = string.Empty;
                textShadowRightO.guiText.text = string.Empty;

                nameShadowLeftU.guiText.text = string.Empty;
                nameShadowRightU.guiText.text = string.Empty;

                textShadowLeftU.guiText.text = string.Empty;
                textShadowRightU.guiText.text = string.Empty;
            }
			}
            else {
                loaded = updated = showText = false;
                step = 0; videoRunTime = 0; time = -1;
                // Only clears when something is still displayed, so an idle frame writes nothing.
                if(textSubtitle.guiText.text != string.Empty|| nameSubtitle.guiText.text != string.Empty){
            resetText();
			}
			}
	}

	public virtual void getTime(){
		time = float.Parse(Data.subtitlesTimes[step,1])/1000;
	}

	public virtual void resetText(){
		nameSubtitle.guiText.text  = string.Empty;
        textSubtitle.guiText.text = string.Empty;

        nameShadowLeftO.guiText.text = string.Empty;
        nameShadowRightO.guiText.text = string.Empty;

        textShadowLeftO.guiText.text = string.Empty;
        textShadowRightO.guiText.text = string.Empty;

        nameShadowLeftU.guiText.text = string.Empty;
        nameShadowRightU.guiText.text = string.Empty;

        textShadowLeftU.guiText.text = string.Empty;
        textShadowRightU.guiText.text = string.Empty;
	}
	
	/// <summary>
	/// Uses the same greedy wrap as GetButtons.SetPanelText, measured on textSubtitle: when the
	/// line grows wider than the screen, the last fitting line gets a newline and the current word
	/// starts the next.
	/// </summary>
	public virtual void formatText(string textPara){
		var b = textPara.Split(" "[0]);
		var c = string.Empty;
		var zw = string.Empty;
		var guiRect2 = new Rect();
		gutString = string.Empty;
		for(var i=0;i < b.Length; i++){
			c = c + b[i] + " ";
			textSubtitle.guiText.text = c;
			guiRect2 = textSubtitle.guiText.GetScreenRect();
			
			
			if(guiRect2.width > Screen.width){
				gutString = gutString + zw + "\n";
				c = b[i] + " ";
			}
			
			zw = c;

		}
		gutString = gutString + zw;
	}
}
