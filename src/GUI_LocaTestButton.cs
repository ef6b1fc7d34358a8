/*
 * Cycles either the speech language or the text-and-graphic language one step per click, and shows
 * the chosen language as a texture on a separate visualization object. The speech flag decides
 * which: speech uses indices 0–5 (German, English, French, Russian, Spanish, Polish), text uses
 * 0–6 with Italian inserted at 4, and -1 means no language in both. A click advances the index,
 * wrapping at the configured count, pushes the matching language to LocalizationManager and
 * redraws from local state. Start and SetCurrentLanguage instead read the manager's content path
 * back into the index. A speech language whose bundle is not ready is not applied; it is handed to
 * the linked download button, which is shown, and a not-ready texture is displayed.
 */
using UnityEngine;

[System.Serializable]
public class GUI_LocaTestButton : MonoBehaviour
{
	/// <summary>
	/// True drives the "speech" content language; false drives "text" and "graphic" together. The
	/// two modes order their indices differently from index 4 on.
	/// </summary>
	public bool speech;
	
	public bool over;
	public bool touchBeganHere;
	public float time = 2;
	public float timer;
	
	public Plane_Button_Feedback highlighting;
	
	/// <summary>
	/// -1 means no language. Any other value indexes both the switch cases and the texture arrays,
	/// so languageTexture and languageNotReadyTexture must follow the case order of the active
	/// mode.
	/// </summary>
	public int currentLanguage;
	public Texture2D[] languageTexture;
	public Texture2D[] languageNotReadyTexture;
	public Texture2D noLanguageTexture;
	
	/// <summary>
	/// When true, the cycle passes through -1 after the last language instead of returning straight
	/// to 0.
	/// </summary>
	public bool noLanguagePossible;
	
	
	public GameObject visualization;
	
	/// <summary>
	/// True while the chosen speech language's bundle is not ready. It selects
	/// languageNotReadyTexture in UpdateVisualization(bool) and controls chosenNotReadyLanguage and
	/// the download button.
	/// </summary>
	public bool failTexture;
	
	/// <summary>
	/// Optional. It gets a back-reference in Start and the language to fetch on a not-ready choice,
	/// and is visible only while failTexture is set.
	/// </summary>
	public GUI_LocaDownloadButton downloadButton;
	
	/// <summary>
	/// Number of languages each mode cycles through; the index wraps after count-1. With the
	/// default of 1 and noLanguagePossible set, clicks alternate between 0 and -1.
	/// </summary>
	public int speechLanguages = 1;
	public int textLanguages = 1;

	
	public virtual void Start () 
	{
		// Caches the feedback component if the object has one; clicks then play its feedback and
		// sound.
		if(gameObject.GetComponent(typeof(Plane_Button_Feedback)))	
			highlighting = (Plane_Button_Feedback)gameObject.GetComponent(typeof(Plane_Button_Feedback));	
		
		if(downloadButton != null) {
			downloadButton.locaButton = this;
		}
		
		// Reads the language from the manager so the texture is correct before the first click.
		UpdateVisualization();
	}
	
	public virtual void Update () 
	{
	}

	public virtual void OnMouseUp()
	{
		// Clicks are ignored while Data.blockMenuInput is set.
		if(Data.blockMenuInput == false) {
			if(highlighting) {
				highlighting.Click();
				if(highlighting.clickSound)
					Data.MGS.interpreter.PlaySound(highlighting.clickSound);
			}
			
			if(speech) {
				// Advances one step and wraps after the last index. Example with speechLanguages
				// 6: index 5 goes to -1 if noLanguagePossible, otherwise to 0, and -1 goes to 0.
				if(currentLanguage != speechLanguages-1) {
					currentLanguage++;
				} else {
					if(noLanguagePossible)
						currentLanguage = -1;
					else
						currentLanguage = 0;
				}
				
				// Assume not ready; a case clears this only when it actually applies its language,
				// and index -1 clears it directly.
				failTexture = true;
				
				switch(currentLanguage) {
					
					case -1:
						failTexture = false;
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.None
						);
						
						print("Leere Sprache gesetzt!");
						break;
					
					case 0:
						// A language is applied when it is not loaded from a bundle or its bundle
						// is already ready. Otherwise the manager keeps its previous speech
						// language and the download button is set to this language instead.
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.German) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.German) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.German
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.German;
							}
						}
						break;	
						
					case 1:
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.English) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.English) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.English
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.English;
							}
						}
						break;

					case 2:
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.French) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.French) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.French
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.French;
							}
						}
						break;
					
					case 3:
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Russian) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Russian) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.Russian
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.Russian;
							}
						}
						break;
						
					// In speech mode index 4 is Spanish and 5 is Polish; text mode uses 4 for
					// Italian.
					case 4:
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Spanish) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Spanish) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.Spanish
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.Spanish;
							}
						}
						break;
					
					case 5:
						if(
							LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Polish) == false
							|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Polish) == true
						) {
							failTexture = false;
						
							LocalizationManager.locaManager.SetContentLanguage(
								"speech",
								LocaManagerEdit.Language.Polish
							);
						} else {
							if(downloadButton != null) {
								downloadButton.language = LocaManagerEdit.Language.Polish;
							}
						}
						break;
				}
					
				// Publishes the not-ready state; the back button refuses to leave the submenu
				// while it is true.
				LocalizationManager.chosenNotReadyLanguage = failTexture;
				
				// The download button is shown exactly when the chosen speech language could not
				// be applied.
				if(downloadButton != null) {
					if(failTexture) {
						downloadButton.gameObject.SetActive(true);
					} else {
						downloadButton.gameObject.SetActive(false);
					}
				}
			} else {
				// Same wrap rule as above, using textLanguages; the text cases go up to index 6.
				if(currentLanguage != textLanguages-1) {
					currentLanguage++;
				} else {
					if(noLanguagePossible)
						currentLanguage = -1;
					else
						currentLanguage = 0;
				}
				
				// Text and graphic languages are applied without a bundle check, so no not-ready
				// texture is used here.
				failTexture = false;
				
				// Text and graphic always receive the same language. Index -1 matches no case, so
				// the languages stay unchanged before UpdateLocaData runs.
				switch(currentLanguage) {
					case 0:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.German
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.German
						);
						break;	
						
					case 1:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.English
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.English
						);
						break;
					
					case 2:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.French
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.French
						);
						break;	
					
					case 3:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.Russian
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.Russian
						);
						break;
				
					case 4:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.Italian
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.Italian
						);
						break;
					
					case 5:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.Spanish
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.Spanish
						);
						break;
					
					case 6:
						LocalizationManager.locaManager.SetContentLanguage(
							"text",
							LocaManagerEdit.Language.Polish
						);
					
						LocalizationManager.locaManager.SetContentLanguage(
							"graphic",
							LocaManagerEdit.Language.Polish
						);
						break;
				}
				
				// Runs after every text click, including when no case matched.
				Data.UpdateLocaData();
			}
			
			// Redraws from local state rather than the manager, so a speech language that was not
			// applied still shows its own not-ready texture.
			UpdateVisualization(true);
		}
	}
	
	public virtual void GetCurrentLanguage()
	{
	}
	
	/// <summary>
	/// Derives currentLanguage from the manager's content path instead of from local state, and
	/// always shows the normal texture, never the not-ready one.
	/// </summary>
	public virtual void UpdateVisualization()
	{
		if(speech) {
		
			string path = LocalizationManager.locaManager.GetContentPath(
				"speech"
			);
			
			// Speech paths: an empty or unrecognized path maps to -1.
			switch(path) {
				case "":
					currentLanguage = -1;
					break;
			
				case "ge":
					currentLanguage = 0;
					break;
				
				case "en":
					currentLanguage = 1;
					break;
				
				case "ru":
					currentLanguage = 3;
					break;
				
				case "fr":
					currentLanguage = 2;
					break;
					
				case "es":
					currentLanguage = 4;
					break;
				
				case "pl":
					currentLanguage = 5;
					break;
				
				default:
					currentLanguage = -1;
					break;
			}
			
			if(currentLanguage == -1)
				visualization.renderer.material.mainTexture = noLanguageTexture;
			else
				visualization.renderer.material.mainTexture = languageTexture[currentLanguage];
		} else {
			string path = LocalizationManager.locaManager.GetContentPath(
				"text"
			);
			
			// Text paths map to 0–6 with Italian at 4. A path matching no case leaves
			// currentLanguage as it was.
			switch(path) {
				case "ge":
					currentLanguage = 0;
					break;
				
				case "en":
					currentLanguage = 1;
					break;
				
				case "ru":
					currentLanguage = 3;
					break;
				
				case "fr":
					currentLanguage = 2;
					break;
				
				case "it":
					currentLanguage = 4;
					break;
				
				case "es":
					currentLanguage = 5;
					break;
				
				case "pl":
					currentLanguage = 6;
					break;
			}
			
			if(currentLanguage == -1)
				visualization.renderer.material.mainTexture = noLanguageTexture;
			else
				visualization.renderer.material.mainTexture = languageTexture[currentLanguage];
		}
	}
	
	/// <summary>
	/// Chooses the texture from currentLanguage and failTexture alone, without asking the manager.
	/// -1 gives noLanguageTexture; a not-ready choice takes the languageNotReadyTexture entry at
	/// the same index.
	/// </summary>
	public virtual void UpdateVisualization(bool up)
	{
		if(speech) {
			if(currentLanguage == -1)
				visualization.renderer.material.mainTexture = noLanguageTexture;
			else if(failTexture == false)
				visualization.renderer.material.mainTexture = languageTexture[currentLanguage];
			else
				visualization.renderer.material.mainTexture = languageNotReadyTexture[currentLanguage];
		} else {
			if(currentLanguage == -1)
				visualization.renderer.material.mainTexture = noLanguageTexture;
			else if(failTexture == false)
				visualization.renderer.material.mainTexture = languageTexture[currentLanguage];
			else
				visualization.renderer.material.mainTexture = languageNotReadyTexture[currentLanguage];
		}
	}
	
	/// <summary>
	/// Applies the current index to the manager without advancing it, using the same per-language
	/// rules as a click.
	/// </summary>
	public virtual void SetCurrentLanguage()
	{
		if(speech) {
			// Here failTexture is only cleared when a language is applied. chosenNotReadyLanguage
			// and the download button's visibility are left as they were.
			switch(currentLanguage) {
			
				case -1:
					failTexture = false;
				
					LocalizationManager.locaManager.SetContentLanguage(
						"speech",
						LocaManagerEdit.Language.None
					);
					
					print("Leere Sprache gesetzt!");
					break;
			
				case 0:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.German) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.German) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.German
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.German;
						}
					}
					break;
			
				case 1:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.English) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.English) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.English
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.English;
						}
					}
					break;
				
				case 2:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.French) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.French) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.French
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.French;
						}
					}
					break;
				
				case 3:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Russian) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Russian) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.Russian
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.Russian;
						}
					}
					break;
					
				case 4:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Spanish) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Spanish) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.Spanish
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.Spanish;
						}
					}
					break;
				
				case 5:
					if(
						LocalizationManager.locaManager.GetViaBundleOfLanguage(LocaManagerEdit.Language.Polish) == false
						|| LocalizationManager.locaManager.GetBundleReady(LocaManagerEdit.Language.Polish) == true
					) {
						failTexture = false;
					
						LocalizationManager.locaManager.SetContentLanguage(
							"speech",
							LocaManagerEdit.Language.Polish
						);
					} else {
						if(downloadButton != null) {
							downloadButton.language = LocaManagerEdit.Language.Polish;
						}
					}
					break;
			}
				
		} else {
			failTexture = false;
		
			switch(currentLanguage) {
				case 0:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.German
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.German
					);
					break;	
					
				case 1:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.English
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.English
					);
					break;
				
				case 2:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.French
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.French
					);
					break;	
				
				case 3:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.Russian
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.Russian
					);
					break;
			
				case 4:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.Italian
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.Italian
					);
					break;
				
				case 5:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.Spanish
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.Spanish
					);
					break;
				
				case 6:
					LocalizationManager.locaManager.SetContentLanguage(
						"text",
						LocaManagerEdit.Language.Polish
					);
				
					LocalizationManager.locaManager.SetContentLanguage(
						"graphic",
						LocaManagerEdit.Language.Polish
					);
					break;
			}
			
			Data.UpdateLocaData();
		}
		
		// Rereads the manager, so a speech language that was not applied shows the manager's
		// actual language instead.
		UpdateVisualization();
	}
	
	public virtual void Main ()
	{
	}
}
