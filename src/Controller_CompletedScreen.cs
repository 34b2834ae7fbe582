/*
 * Draws the end-of-game screen with immediate-mode GUI: a heading, a spinning trophy, a
 * leaderboard post button and either a name and email form or a summary of the stored details.
 * Layout is sized through GUIUtils screen helpers. Shared GUI.skin label settings are rewritten
 * before each group of labels because changes to the skin carry into later draws. Pressing post
 * saves the entered details into GameUtils, registers the player once through ConnectorUtils,
 * posts the score and keeps the returned rank; after that, a message replaces the button. A
 * separate window explains why details are collected, and a home button returns to the splash
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Web.Services.Protocols;

public class Controller_CompletedScreen : MonoBehaviour {

	public GUIStyle homeButtonGS;

	private GUIUtils guiUtils;

	public GameObject trophy;

	public AudioClip buttonClick;
	public Texture2D congratulationsHeading;
	public Texture2D buttonHome;

	float buttonWidth;

	public Font normalFont;
	public Font gameFont;

	/// <summary>
	/// Text of the post button before posting; after posting it is reused as the result or error
	/// message that is drawn in the button's place.
	/// </summary>
	private string PostButtonText = "Post Your Score!";

	private Rect disclaimerWindow;
	public GUIStyle emailDisclaimerButton;
	public GUIStyle disclaimerWindowGS;
	public string playerNameText = string.Empty;
	public string playerEmailText = string.Empty;
	private ConnectorUtils connUtils;
	/// <summary>
	/// Once true, the form, the stored-details summary and the post button are no longer drawn,
	/// only the message in PostButtonText.
	/// </summary>
	private bool scorePosted;
	/// <summary>
	/// Set by the small button beside the email field and cleared by the disclaimer's back button.
	/// </summary>
	private bool showDisclaimer;
	public GUIStyle textBoxGS;
	public GUIStyle disclaimerBackButton;

	public float fireRate;
	public float delay;

	void Start()
	{
		guiUtils = new GUIUtils();
		connUtils = new ConnectorUtils();

		homeButtonGS.fontSize = guiUtils.ScreenHeightPercent(6);
		// buttonWidth is used as both the width and the height of the home button, which keeps it
		// square.
		buttonWidth = guiUtils.ScreenHeightPercent(8);

		disclaimerWindow = new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(15),
		                            guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(70));
	}

	bool debug;
	void Update () {

		// Spins the trophy about the vertical axis at 20 degrees per second, independent of frame
		// rate.
		trophy.transform.Rotate (new Vector3 (0, 20, 0) * Time.deltaTime);
	}

	void OnGUI () 
	{

		GUI.Label (new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(3), guiUtils.ScreenWidthPercent(90), 
			                guiUtils.ScreenWidthPercent(13)), congratulationsHeading);

		// A copy of the skin's button style, so changing its font size leaves other buttons
		// untouched.
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
		
		buttonStyle.fontSize = guiUtils.ScreenHeightPercent(3);

		string text = "You have saved the Nine Realms !";

		GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(4);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.font = gameFont;

		
		GUI.Label (new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(13), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(10)), text);

		if(!scorePosted)
		{
			// An empty or null stored name means the player has not registered yet, so the entry
			// form is shown; otherwise the stored details are only displayed.
			if(GameUtils.PlayerName == string.Empty || GameUtils.PlayerName == null)
			{
				
				text = "Enter a player name and valid email address to post your score to our online Leaderboard.";

				GUI.skin.textField.fontSize = guiUtils.ScreenHeightPercent(2);

				GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.skin.label.font = normalFont;
				
				GUI.Label (new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(50), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(18)), text);


				
				GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(68), guiUtils.ScreenWidthPercent(30), guiUtils.ScreenHeightPercent(5)), "Name: ");
				
				// Name input is capped at 20 characters and email input at 100 by the TextField
				// maximum length.
				playerNameText = GUI.TextField (new Rect(guiUtils.ScreenWidthPercent(32), guiUtils.ScreenHeightPercent(69), guiUtils.ScreenWidthPercent(50), guiUtils.ScreenHeightPercent(4)), playerNameText, 20);
				
				GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(73), guiUtils.ScreenWidthPercent(30), guiUtils.ScreenHeightPercent(5)), "Email: ");

				playerEmailText = GUI.TextField (new Rect(guiUtils.ScreenWidthPercent(32), guiUtils.ScreenHeightPercent(74), guiUtils.ScreenWidthPercent(50), guiUtils.ScreenHeightPercent(4)), playerEmailText, 100);

				// Both sides use a width percentage, which gives a square button; pressing it
				// opens the disclaimer window drawn further down.
				if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent(82), guiUtils.ScreenHeightPercent(74), guiUtils.ScreenWidthPercent(8), guiUtils.ScreenWidthPercent(8)), string.Empty, emailDisclaimerButton))
				{
					showDisclaimer = true;
				}

			}
			else 
			{
				if(!scorePosted)
				{
					text = "Post your score to our online Leaderboard and see where you rank.";
					
					GUI.skin.textField.fontSize = guiUtils.ScreenHeightPercent(3);
					
					GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
					GUI.skin.label.alignment = TextAnchor.MiddleLeft;
					GUI.skin.label.font = normalFont;
					
					GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(50), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(15)), text);

					
					GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(62), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(10)), "YOUR SCORE: " + GameUtils.GetTotalScore().ToString());

					
					GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(69), guiUtils.ScreenWidthPercent(88), guiUtils.ScreenHeightPercent(7)), "Name: " + GameUtils.PlayerName);
					
					GUI.Label (new Rect(guiUtils.ScreenWidthPercent(12), guiUtils.ScreenHeightPercent(74), guiUtils.ScreenWidthPercent(88), guiUtils.ScreenHeightPercent(7)),  "Email: " + GameUtils.PlayerEmail);
				}
			}	
		}

		//POST BUTTON
		if(!scorePosted)
		{
			// Without a stored name, a press with a blank name field (empty or only spaces) does
			// nothing, so no player is registered without a name.
			if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20), guiUtils.ScreenHeightPercent(83), 
			                       guiUtils.ScreenWidthPercent(60), guiUtils.ScreenWidthPercent(10)), PostButtonText, buttonStyle)
			   && (playerNameText.Trim() != string.Empty || !string.IsNullOrEmpty(GameUtils.PlayerName))) 
			{	
				// An empty field leaves the stored value untouched.
				if(playerNameText != string.Empty)
				{
					 // Stored trimmed, so a field holding "  x  " saves "x".
					 GameUtils.PlayerName = playerNameText.Trim();
				}
				
				if(playerEmailText != string.Empty )
				{
					GameUtils.PlayerEmail = playerEmailText.Trim();
				}
				
				try
				{
					// The flag is set and saved right after registration so a later post skips it,
					// and PostPlayer runs before PostScore because it sets the player id that
					// PostScore sends.
					if(!GameUtils.PlayerDetailsPosted)
					{
						connUtils.PostPlayer();
						GameUtils.PlayerDetailsPosted = true;
						GameUtils.SaveGameDetails();
					}
					// The service's reply to the score post is kept as the player's leaderboard
					// rank and shown in the message below.
					GameUtils.CurrentRank = connUtils.PostScore();
					PostButtonText = "Thanks for Posting you Score! \nYou are currenlty ranked\n #" + GameUtils.CurrentRank + "\n on our Leaderboard.\n\nPlay again to beat your Score!";
				}
				catch(SoapException ex)
				{					
					// Only SOAP and web exceptions are caught; any other exception leaves OnGUI
					// before scorePosted is set.
					Debug.Log("Soap Exception Caught: " + ex.Message + "\n" + ex.StackTrace);     
					
					PostButtonText = "An error occurred posting your score. \n\nPlease check your internet connection,\n\n or try again later...";
				}
				catch(System.Net.WebException ex)
				{
					Debug.Log("Web Exception Caught: " + ex.Message + "\n" + ex.StackTrace);
					PostButtonText = "An error occurred posting your score. \n\nPlease check your internet connection,\n\n or try again later...";
				}

				// Set after success, a SOAP error or a network error alike, so the button gives way to
				// the result text and this screen cannot post twice.
				scorePosted = true;
				
				// Saves game details again after every attempt, failures included, since the name
				// and email may have just changed.
				GameUtils.SaveGameDetails();
			}
		}
		else
		{

			GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.skin.label.font = normalFont;
			
			// After posting, the area below the heading shows either the thank-you text with the
			// rank or the error text, instead of the button.
			GUI.Label (new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(52), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(40)), PostButtonText);
		}


		//----------- SHOW DISCLAIMER ------------
		if(showDisclaimer)
		{
			// Window id 0 is drawn on every GUI pass while showDisclaimer is true;
			// DisclaimerWindowFunction supplies its contents, and the coordinates there are
			// relative to the window.
			GUI.Window(0, disclaimerWindow, DisclaimerWindowFunction, string.Empty, disclaimerWindowGS);
		}

		//HOME BUTTON
		if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightMinPercent(10), buttonWidth, buttonWidth), buttonHome, homeButtonGS)) 
		{
			// Resets the level to 1 and saves it before the scene changes to the splash screen.
			GameUtils.CurrentLevel = 1;
			GameUtils.SaveGameDetails();
			Application.LoadLevel("Splash");
		}
	}

	/// <summary>
	/// Draws the disclaimer's title, its explanation text and a back button that closes the window
	/// by clearing showDisclaimer.
	/// </summary>
	void DisclaimerWindowFunction(int windowID)
	{
		string text = "Why do we collect your name & email address?";
		
		
		GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(4);
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.font = normalFont;
		
		GUI.Label (new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(4), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(12)), text);
		
		text = "We often hold competitions and prize giveaways and in order to be able to contact you to award you prizes, we need to collect your name and email address.";

		text += "\n\nIf you enter an invalid email address and you win a prize we won't be able to contact you and the prize will go to the next vaild entrant. That would really suck, so enter it correctly :)";
		
		text += "\n\nWe promise to NEVER disclose your email address to any 3rd parties or marketing companies and we will NEVER spam you, because everyone hates spam and so do we!";

		// Switches to a smaller, top-aligned font for the long body text below the title.
		GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(2);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.font = normalFont;
		
		GUI.Label (new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(18), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(60)), text);
		
		if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent(40), guiUtils.ScreenHeightPercent(60), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, disclaimerBackButton))
		{
			showDisclaimer = false;
		}
	}
}
