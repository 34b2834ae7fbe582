/*
 * Shows the nine-planet level select screen. Each OnGUI pass places one button per planet at that
 * planet's on-screen height, draws a completion icon beside it and shows the total score. A click
 * stores the chosen level in GameUtils.CurrentLevel and loads the Main scene. Levels 3 to 9 open
 * the purchases window instead when the full version is missing, and a popup explains when the
 * previous level is unfinished. A shared guard ignores level and Back clicks while the popup or
 * purchases window is open. Update keeps the planets spinning and handles Android's Back key.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour Controller class that loads game levels from the UI.
/// </summary>
public class Controller_LevelsScreen : MonoBehaviour {
    private GUIUtils guiUtils;
    private bool debug;
    /// <summary>
    /// Button styles for the levels. Levels 1 and 2 always use unlocked; levels 3 to 9 use padlock
    /// unless GameUtils.fullVersion is set.
    /// </summary>
    public GUIStyle unlocked;
    public GUIStyle padlock;
    public GUIStyle backButton;
    public GUIStyle leaderboardButton;
    public GUIStyle resetButton;
    public GUIStyle labelTextBlock;
    public GUIStyle topScoreGS;
    /// <summary>
    /// Status icons picked per planet at the end of OnGUI.
    /// </summary>
    public Texture2D IconPadlock;
    public Texture2D IconGreyTick;
    public Texture2D IconGreenTick;
    /// <summary>
    /// Popup state. A level button sets both the text and the flag when the previous level is
    /// unfinished, and the popup's OK button clears both.
    /// </summary>
    private string popupMessage = string.Empty;
    private bool showPopupMessage  = false;
    /// <summary>
    /// Popup rectangle, computed once in Start.
    /// </summary>
    private Rect popupWindow;
    public GUIStyle popupWindowStyle;
    /// <summary>
    /// Planets in level order. Index i is level i+1 for GetLevelScore and CurrentLevel, but index i
    /// itself for IsLevelCompleted and the status icons. Update and OnGUI read every slot, so all
    /// nine must be assigned.
    /// </summary>
    public GameObject[] planets = new GameObject[9];
    

    // Use this for initialization
    void Start () {
        guiUtils = new GUIUtils();
        unlocked.fontSize = guiUtils.ScreenHeightPercent(3f);
        // contentOffset moves the button text right within the button, by the same
        // ScreenWidthPercent(12f) used as the buttons' x position.
        unlocked.contentOffset = new Vector2(guiUtils.ScreenWidthPercent(12f),0f);
        padlock.fontSize = guiUtils.ScreenHeightPercent(3f);
        padlock.contentOffset = new Vector2(guiUtils.ScreenWidthPercent(12f), 0f);
        backButton.fontSize = guiUtils.ScreenHeightPercent(5f);
        labelTextBlock.fontSize = guiUtils.ScreenHeightPercent(3f);
        // Centred band for the popup, built from the values 10, 35, 80 and 20.
        popupWindow = new Rect(guiUtils.ScreenWidthPercent(10f), guiUtils.ScreenHeightPercent(35f), guiUtils.ScreenWidthPercent(80f), guiUtils.ScreenHeightPercent(20f));
        

        if (debug)
            print("LEVELS SCREEN STARTED: level count: " + GameUtils.CurrentLevel);

        if(debug)
            print(GameUtils.PrintLevelCompletedStaus());

        // This only stores text. The popup stays hidden until a level button sets
        // showPopupMessage, and that button also replaces the text.
        SetMessage("Total Score: " + GameUtils.GetTotalScore());
    }
	
    
	
	
	
	
	// Update is called once per frame
	void Update () {

        // Each planet turns 20 degrees per second about its Y axis. Scaling by Time.deltaTime
        // keeps the speed independent of frame rate, about 0.33 degrees per frame at 60 fps. While
        // a locked-level click holds timeScale at 0, deltaTime is 0 and the planets stop.
        foreach (GameObject planet in planets)
        {
            planet.transform.Rotate(0, 20 * Time.deltaTime, 0);
        }

        // Return to start screen if Back Button is pressed (Android Only)  
        if(Application.platform == RuntimePlatform.Android  && Input.GetKeyDown(KeyCode.Escape))
        {
            // Android delivers its Back key as KeyCode.Escape; this returns to Splash even when an
            // overlay is open.
            Application.LoadLevel("Splash");       
        }
    }

    /// <summary>
    /// Sets the popup message
    /// </summary>
    void SetMessage(string message)
    {
        popupMessage = message;
    }

    /// <summary>
    /// Displays Planet Selection buttons, Achievement Status icons and Popup if required...
    /// </summary>
    void OnGUI()
    {
        // The style for levels 3 to 9 is chosen once per pass, showing the padlock look until the
        // full version is owned.
        GUIStyle btnLevelImage = padlock;
        if(GameUtils.fullVersion)
            btnLevelImage = unlocked;

        int start_x = guiUtils.ScreenWidthPercent(12f);
        int elementWidth = guiUtils.ScreenWidthPercent(80f);
        int elementHeight = guiUtils.ScreenHeightPercent(5f);
        // Padding and offset passed to CalculateButtonYPoint for every row. The icon loop passes 5
        // directly, matching centrePointOffset, so icons line up with their buttons.
        int buttonPadding = 6;
        int centrePointOffset = 5;

        // MENU SELECTION BUTTONS
        Vector3 targetScreenPos = Camera.main.WorldToScreenPoint(planets[0].transform.position);
        // WorldToScreenPoint gives the planet's pixel position with y measured from the bottom of
        // the screen. That y, passed through CalculateButtonYPoint, sets the row's vertical
        // position, so the buttons follow the planets wherever the camera shows them.
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " KORUS - " + GameUtils.GetLevelScore(1), unlocked))
        {
            // Clicks are ignored while the popup or the purchases window is open. Level 1 has no
            // other condition.
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                // Setting CurrentLevel before LoadLevel is how the chosen level leaves this
                // screen. The unlock checks on the other buttons compare against this same value.
                GameUtils.CurrentLevel = 1;
                Application.LoadLevel("Main");
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[1].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " OMEGA - " + GameUtils.GetLevelScore(2), unlocked))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                // Level 2 does not need the full version. It opens if CurrentLevel is already 2 or
                // more, or if planet index 0 (KORUS) is completed; otherwise the popup names the
                // level to finish.
                if(GameUtils.CurrentLevel < 2 && !GameUtils.IsLevelCompleted(0))
                {
                    SetMessage("Complete 'KORUS' First!");
                    showPopupMessage = true;
                }
                else
                {
                    GameUtils.CurrentLevel = 2;
                    Application.LoadLevel("Main");
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[2].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " ARETEMIS - " + GameUtils.GetLevelScore(3), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    // Without the full version, levels 3 to 9 freeze game time with timeScale 0
                    // and open the purchases window. The Back button sets timeScale back to 1.
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    // Level N opens when CurrentLevel is at least N or planet index N-2 is
                    // completed. For example, pressing ARETEMIS (3) with CurrentLevel 2 and index
                    // 1 unfinished shows "Complete 'OMEGA' First!".
                    if(GameUtils.CurrentLevel < 3 && !GameUtils.IsLevelCompleted(1))
                    {
                        SetMessage("Complete 'OMEGA' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 3;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[3].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " ODIN - " + GameUtils.GetLevelScore(4), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    if(GameUtils.CurrentLevel < 4 && !GameUtils.IsLevelCompleted(2))
                    {
                        SetMessage("Complete 'ARETEMIS' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 4;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[4].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " CERBERUS - " + GameUtils.GetLevelScore(5), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    if(GameUtils.CurrentLevel < 5 && !GameUtils.IsLevelCompleted(3))
                    {
                        SetMessage("Complete 'ODIN' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 5;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[5].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " TITAN - " + GameUtils.GetLevelScore(6), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    // The same rule applies here. With CurrentLevel 4 and index 4 (CERBERUS)
                    // unfinished, 4 < 6 holds and the popup appears; completing CERBERUS or
                    // reaching CurrentLevel 6 lets TITAN load Main.
                    if(GameUtils.CurrentLevel < 6 && !GameUtils.IsLevelCompleted(4))
                    {
                        SetMessage("Complete 'CERBERUS' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 6;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[6].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " EUROPA - " + GameUtils.GetLevelScore(7), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    if(GameUtils.CurrentLevel < 7 && !GameUtils.IsLevelCompleted(5))
                    {
                        SetMessage("Complete 'TITAN' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 7;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[7].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " SCION - " + GameUtils.GetLevelScore(8), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    if(GameUtils.CurrentLevel < 8 && !GameUtils.IsLevelCompleted(6))
                    {
                        SetMessage("Complete 'EUROPA' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 8;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        targetScreenPos = Camera.main.WorldToScreenPoint(planets[8].transform.position);
        if (GUI.Button(new Rect(start_x, guiUtils.CalculateButtonYPoint(targetScreenPos.y, buttonPadding, centrePointOffset), elementWidth, elementHeight), " GALACTUS - " + GameUtils.GetLevelScore(9), btnLevelImage))
        {
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                if(!GameUtils.fullVersion)
                {
                    Time.timeScale = 0;
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
                else
                {
                    // GALACTUS is the last planet, index 8, so it checks index 7 (SCION).
                    if(GameUtils.CurrentLevel < 9 && !GameUtils.IsLevelCompleted(7))
                    {
                        SetMessage("Complete 'SCION' First!");
                        showPopupMessage = true;
                    }
                    else
                    {
                        GameUtils.CurrentLevel = 9;
                        Application.LoadLevel("Main");
                    }
                }
            }
        }

        
        // Back Button 
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(9f), guiUtils.ScreenHeightMinPercent(9f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, backButton))
        {
            // Back works only with no overlay open, and restores timeScale to 1 because a
            // locked-level click may have set it to 0.
            if(!showPopupMessage && !PurchasesWindow.Instance.ShowPurchasesWindow)
            {
                Time.timeScale = 1;
                Application.LoadLevel("Splash");
            }
        }

        // Leader Board Button
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(80f), guiUtils.ScreenHeightMinPercent(9f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, leaderboardButton))
        {
            // Unlike the level and Back buttons, the leaderboard button has no popup or purchases
            // guard.
            Application.OpenURL(GameUtils.LeaderBoardURL);            
        }

        // Pop-Up Message Window
        if (showPopupMessage)
        {
            // The popup is drawn as window ID 1 with its own style, after the buttons in the same
            // pass.
            GUI.Window(1, popupWindow, PopUpWindowFunction, string.Empty, popupWindowStyle);
        }

        // Status Icons... Padlock Locked or Grey Tick or Green Tick depending on level status
        Texture2D img = IconGreenTick;
        // Without the full version, indexes 2 and above always get the padlock. Otherwise, and for
        // indexes 0 and 1, a completed level gets the green tick and an unfinished one the grey
        // tick. Every branch assigns img, so its starting value is never drawn.
        for(int i = 0; i < planets.Length; i++)
        {
            GameObject planet = planets[i];
            Vector3 targetScreenPosStatus = Camera.main.WorldToScreenPoint(planet.transform.position);

            if(!GameUtils.fullVersion)
            {
                if(i > 1)
                {
                    img = IconPadlock;
                }
                else if(GameUtils.IsLevelCompleted(i))
                {
                    img = IconGreenTick;
                }
                else
                {
                    img = IconGreyTick;
                }

            }
            else if(GameUtils.IsLevelCompleted(i))
            {
                img = IconGreenTick;
            }
            else
            {
                img = IconGreyTick;
            }

            // The icon is a square elementHeight on each side, placed at 80 across and aligned to
            // its planet's row through the same CalculateButtonYPoint call as the button.
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(80f), guiUtils.CalculateButtonYPoint(targetScreenPosStatus.y, buttonPadding, 5), elementHeight, elementHeight), img);
        }

        // topScoreGS is resized between the two labels, giving a smaller caption and a larger
        // number. The order matters because both labels draw with the same style object.
        topScoreGS.fontSize = guiUtils.ScreenHeightPercent(2f);
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(24f), guiUtils.ScreenHeightMinPercent(9f), guiUtils.ScreenHeightPercent(20f),  guiUtils.ScreenHeightPercent(7f)), "Total Score: ", topScoreGS);

        topScoreGS.fontSize = guiUtils.ScreenHeightPercent(4f);
        // The total is read again on every pass, so it always shows GameUtils' current value.
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(50f), guiUtils.ScreenHeightMinPercent(9f), guiUtils.ScreenHeightPercent(20f), guiUtils.ScreenHeightPercent(7f)), GameUtils.GetTotalScore().ToString(), topScoreGS);

    }

    /// <summary>
    /// Pop up function... called in OnGUI()
    /// </summary>
	void PopUpWindowFunction(int windowID)
	{
		// Coordinates are relative to popupWindow.
		GUI.Label(new Rect(guiUtils.ScreenWidthPercent(5f), guiUtils.ScreenHeightPercent(4f), guiUtils.ScreenWidthPercent(70f), guiUtils.ScreenWidthPercent(15f)), popupMessage, labelTextBlock);
		// A new style is copied from the skin's button on each call, so the larger font does not
		// change other buttons that use the skin.
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
		buttonStyle.fontSize = guiUtils.ScreenHeightPercent(5f);
		if( GUI.Button(new Rect(guiUtils.ScreenWidthPercent(30f), guiUtils.ScreenHeightPercent(10f), guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(7f)), "OK", buttonStyle ) )
		{
			// OK clears the text and hides the popup, which lets the level and Back buttons
			// respond again.
			SetMessage(string.Empty);
			showPopupMessage = false;
		}
	}
}
