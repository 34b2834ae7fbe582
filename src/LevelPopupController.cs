/*
 * Draws the current level's image over most of the screen, with Home and NEXT buttons that load
 * the Splash or Main scene.
 */
using UnityEngine;

public class LevelPopupController : MonoBehaviour {
	
	public Font font; 
	public Color fontColour;
	public int fontSize;
	public GUIStyle homeButton;
	public GUIStyle playButton;
	public Texture2D level_2_Popup_Image;
	public Texture2D level_3_Popup_Image;
	public Texture2D level_4_Popup_Image;
	public Texture2D level_5_Popup_Image;
	public Texture2D level_6_Popup_Image;
	public Texture2D level_7_Popup_Image;
	public Texture2D level_8_Popup_Image;
	public Texture2D level_9_Popup_Image;
	public Texture2D level_10_Popup_Image;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnGUI()
	{		
		Texture2D levelPopupImage = null;
		// Levels 2 and 3 also call Controller_MainGame.SetPlayerLives(3) on every OnGUI pass while
		// this shows; levels outside 2 to 10 show the level 2 image.
		switch(GameUtils.CurrentLevel)
		{
		case 2:
			levelPopupImage = level_2_Popup_Image;
			Controller_MainGame.SetPlayerLives(3);
			break;
		case 3:
			levelPopupImage = level_3_Popup_Image;
			Controller_MainGame.SetPlayerLives(3);
			break;
		case 4:
			levelPopupImage = level_4_Popup_Image;
			break;
		case 5:
			levelPopupImage = level_5_Popup_Image;
			break;
		case 6:
			levelPopupImage = level_6_Popup_Image;
			break;
		case 7:
			levelPopupImage = level_7_Popup_Image;
			break;
		case 8:
			levelPopupImage = level_8_Popup_Image;
			break;
		case 9:
			levelPopupImage = level_9_Popup_Image;
			break;
		case 10:
			levelPopupImage = level_10_Popup_Image;
			break;
		default:
			levelPopupImage = level_2_Popup_Image;
			break;
		}
				
		if (levelPopupImage != null)
		{
			// Insets the box 2% from the left and 5% from the top and runs it to the right and
			// bottom edges: at 1280x720 it starts at (25.6, 36) and is 1254.4 by 684.
			float centerX = (float)(Screen.width *0.02);
			float centerY = (float)(Screen.height *0.05);			
			GUI.Box(new Rect(centerX,centerY, Screen.width-centerX, Screen.height - centerY),levelPopupImage);
		}
		
		// home
		if(GUI.Button(new Rect(80, Screen.height-130, 150, 50), "Home",homeButton))
		{					
			// Both buttons use fixed pixel rectangles, so their size and offsets do not scale with
			// resolution.
			Application.LoadLevel(GameUtils.LevelSplash);
		
		}
		//next
		if(GUI.Button(new Rect(Screen.width-200, Screen.height-150, 150, 50), "NEXT",playButton))
		{					
			Application.LoadLevel(GameUtils.LevelMain);
		
		}
		
		
	}
	
	
}
