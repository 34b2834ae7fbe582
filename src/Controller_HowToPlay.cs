/*
 * Runs a three-page How To Play screen with Unity's immediate-mode GUI: a story overview, a page
 * on moving and scoring, and a page on weapons and bombs. Three boolean flags choose which page
 * OnGUI draws each frame. The Next, Back and Home buttons inside each page function either flip
 * those flags or load the Splash scene. Start must run before OnGUI, because it creates the
 * GUIUtils helper and the single window rectangle every page reuses. On Android the Back key also
 * returns to Splash.
 */
using UnityEngine;

/// <summary>
/// Controller_HowToPlay is a MonoBehaviour Controller object that displays the initial How To Play and Game Overview windows...
/// </summary>
public class Controller_HowToPlay : MonoBehaviour {
    private bool debug;
    /// <summary>
    /// Body text of the first page, drawn under its heading by FirstWindowFunction; each embedded
    /// \n\n pair puts a blank line between paragraphs.
    /// </summary>
    private string overviewText = "\n\nThe year is 2095, the Earth and its entire solar system has been destroyed by a ruthless race of aliens called the Cetians.\n\nA small portion of the Human Race managed to escape the destruction and settled in the planetary system known as Kepler-90, which contains 9 Planets known as the 'Nine Realms'...\n\nThe Cetians have followed you here...\n\nYour mission is to defend each of the Nine Realms from the alien onslaught and save your home-world 'Galactus', before the Cetians eradicate us all !";
    /// <summary>
    /// Styles assigned in the inspector. Start sizes the fonts of unlocked, padlock and backButton
    /// once, while the page functions resize labelHeading and labelTextBlock on every call.
    /// </summary>
    public GUIStyle unlocked;
    public GUIStyle padlock;
    public GUIStyle backButton;
    public GUIStyle nextButton;
    public GUIStyle homeButton;
    public GUIStyle labelHeading;
    private GUIUtils guiUtils;
    public AudioClip buttonClick;
    private GUIStyle buttonStyle;
    public GameObject planet;
    public GUIStyle labelTextBlock;
    /// <summary>
    /// Pictures drawn as image labels: moveFighter on the second page, weaponsScreen and
    /// powerupImage on the third.
    /// </summary>
    public Texture2D moveFighter;
    public Texture2D facebookTwitter;
    public Texture2D weaponsScreen;
    public Texture2D powerupImage;

    /// <summary>
    /// One rectangle, set in Start and passed to every GUI.Window call, so all three pages appear
    /// in the same place and size.
    /// </summary>
    private Rect firstWindow;
    /// <summary>
    /// Page flags. Only the first starts true, so the overview is the page shown on entry.
    /// </summary>
    private bool showFirstWindow = true;
    private bool showSecondWindow = false;
    private bool showThirdWindow = false;

    // Use this for initialization
    void Start () {
        // The helper is created first because the font sizes, the window rectangle and every page
        // layout below are measured through it.
        guiUtils = new GUIUtils();

        unlocked.fontSize = guiUtils.ScreenHeightPercent(6f);
        padlock.fontSize = guiUtils.ScreenHeightPercent(5f);
        backButton.fontSize = guiUtils.ScreenHeightPercent(5f);
        labelHeading.fontSize = guiUtils.ScreenHeightPercent(3.5f);

        // Built once from the screen size at start with the values 5, 12, 90 and 80; a later
        // change in screen size does not move the window.
        firstWindow = new Rect(guiUtils.ScreenWidthPercent(5f), guiUtils.ScreenHeightPercent(12f), guiUtils.ScreenWidthPercent(90f), guiUtils.ScreenHeightPercent(80f));

    }
	
	
	
	// Update is called once per frame
	void Update () {
        // Return to start screen if Back Button is pressed (Android Only)  
        if(Application.platform == RuntimePlatform.Android  && Input.GetKeyDown(KeyCode.Escape))
        {
            // Android reports its Back key as KeyCode.Escape; leaving for Splash ends the tutorial
            // from whichever page is open.
            Application.LoadLevel("Splash");       
        }
    }

    void OnGUI()
    {
        // Each flag pairs with one page. The page buttons always clear their own flag before
        // setting a neighbour's, so only one page is drawn at a time.
        if(showFirstWindow)
            GUI.Window(0,firstWindow, FirstWindowFunction, string.Empty); // Opens the first info windows on first load...

        if(showSecondWindow)
            GUI.Window(1, firstWindow, SecondWindowFunction, string.Empty); // Opens the "Game Controls" info window
            
        // Pages two and three both use window ID 1. The buttons never leave both of their flags
        // set, so at most one of them is drawn in a pass.
        if(showThirdWindow) 
            GUI.Window(1, firstWindow, ThirdWindowFunction, string.Empty); // Opens the "Controls & Weapons" info window...
    }

    /// <summary>
    /// Displays the overview on first load...
    /// </summary>
    void FirstWindowFunction (int windowID)
    {
        // Coordinates inside a GUI.Window are relative to the window's top-left corner, so these
        // values place content inside firstWindow rather than on the screen.
        int start_x = guiUtils.ScreenWidthPercent(3f);
        int elementWidth = guiUtils.ScreenWidthPercent(85f);
        int elementHeight = guiUtils.ScreenHeightPercent(5f);
        int start_y = guiUtils.ScreenHeightPercent(4f);

        // Font sizes are reassigned on every call so the text tracks the screen height; the same
        // two style objects are resized again by the other pages.
        labelHeading.fontSize = guiUtils.ScreenHeightPercent(3.5f);
        labelTextBlock.fontSize = guiUtils.ScreenHeightPercent(2.5f);
       
        GUI.Label(new Rect(start_x,start_y,elementWidth,elementHeight), "In the not too distant future...", labelHeading);
        

        // The body reuses the heading's x position and width and moves only its y, starting just
        // below the heading.
        start_y = guiUtils.ScreenHeightPercent(8f);
        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), overviewText, labelTextBlock);

        // ---------------- BACK & NEXT Button ------------------------------
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(18f),guiUtils.ScreenHeightPercent(61f),guiUtils.ScreenWidthPercent(60f),elementHeight),"Next : Game Controls...",labelHeading);
        // Home button. It is square because both its width and height come from
        // ScreenHeightPercent(7f), and it leaves the tutorial for the Splash scene.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty,homeButton))
        {
            Application.LoadLevel("Splash");
        }

        // GUI.Button returns true only on the click, so the flags flip once, hiding the overview
        // and opening the Game Controls page.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(57f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, nextButton))
        {
            showFirstWindow = false;
            showSecondWindow = true;
        }
    }


    /// <summary>
    /// Shows the Game Controls window
    /// </summary>
    void SecondWindowFunction (int windowID)
    {
        GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.fontSize = guiUtils.ScreenHeightPercent(2.5f);
            

        int start_x = guiUtils.ScreenWidthPercent(3f);
        int elementWidth = guiUtils.ScreenWidthPercent(85f);
        int elementHeight = guiUtils.ScreenHeightPercent(5f);
        int start_y = guiUtils.ScreenHeightPercent(4f);
        labelHeading.fontSize = guiUtils.ScreenHeightPercent(3.5f);
        labelTextBlock.fontSize = guiUtils.ScreenHeightPercent(2.5f);

        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), "Moving your fighter...", labelHeading);

        string text1 = "Press and Drag the fighter with your finger around the screen to avoid hazards.  This will also fire your currently selected weapon.";
        // Each block gets its own y. The image below takes its height from ScreenWidthPercent, so
        // its size follows the screen width rather than the height.
        start_y = guiUtils.ScreenHeightPercent(9f);
        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), text1, labelTextBlock);

        start_y = guiUtils.ScreenHeightPercent(22f);
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(10f), start_y, guiUtils.ScreenWidthPercent(65f), guiUtils.ScreenWidthPercent(35f)), moveFighter);

        start_y = guiUtils.ScreenHeightPercent(46f);
        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), "Destroy Everything !", labelHeading);

        string text2 = "Destroy as many asteroids and emeny ships as you can. The more hazards you destory, the higher your score will be....Post your score to our online Leader Board to see how you rank.";
        start_y = guiUtils.ScreenHeightPercent(52f);
        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), text2, labelTextBlock);


        // ---------------- BACK & NEXT Button ------------------------------
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, backButton))
        {
            // Back returns to the overview page.
            showSecondWindow = false;
            showFirstWindow = true;
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(57f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, nextButton))
        {
            // Next hands over to the Weapons & Bombs page.
            showSecondWindow = false;
            showThirdWindow = true;
        }
    }

    /// <summary>
    /// Shows the Weapons & Bombs window
    /// </summary>
    void ThirdWindowFunction (int windowID)
    {
        GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.fontSize = guiUtils.ScreenHeightPercent(2.5f);


        int start_x = guiUtils.ScreenWidthPercent(3f);
        int elementWidth = guiUtils.ScreenWidthPercent(85f);
        int elementHeight = guiUtils.ScreenHeightPercent(5f);
        int start_y = guiUtils.ScreenHeightPercent(4f);
        labelHeading.fontSize = guiUtils.ScreenHeightPercent(3.5f);
        labelTextBlock.fontSize = guiUtils.ScreenHeightPercent(2.5f);

        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), "Weapons & Bombs", labelHeading);

        string text1 = "Click the 'W' button on the game screen to open the Weapons Selector and the 'B' button to launch bombs.\nPick up the blue 'Weapon' & red 'Bomb' Power-ups as they appear throughout the game.\nAll weapons will be unlocked as you make your way thorugh the levels of the game.\nIf you can't wait, you can purchase the 'Weapons Pack' for $0.99 and a 5 Pack of Bombs for $0.99 each on the purchases screen. ";
        start_y = guiUtils.ScreenHeightPercent(9f);
        GUI.Label(new Rect(start_x, start_y, elementWidth, elementHeight), text1, labelTextBlock);

        // Both pictures share the row at 43, one on each half of the window.
        start_y = guiUtils.ScreenHeightPercent(43f);
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(5f), start_y, guiUtils.ScreenWidthPercent(33f), guiUtils.ScreenWidthPercent(33f)), weaponsScreen);

        start_y = guiUtils.ScreenHeightPercent(43f);
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(47f), start_y, guiUtils.ScreenWidthPercent(33f), guiUtils.ScreenWidthPercent(33f)), powerupImage);

        // Captions sit on a common row at 65 under their pictures, offset 10 and 55 from the left
        // to line up with them.
        start_y = guiUtils.ScreenHeightPercent(65f);
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(10f), start_y, guiUtils.ScreenWidthPercent(40f), guiUtils.ScreenWidthPercent(70f)), "'Weapon Selector'", labelTextBlock);

        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(55f), start_y, guiUtils.ScreenWidthPercent(40f), guiUtils.ScreenWidthPercent(70f)), "'Power-Up'", labelTextBlock);



        // ---------------- BACK & NEXT Button ------------------------------
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, backButton))
        {
            // Back steps to the Game Controls page.
            showThirdWindow = false;
            showSecondWindow = true;
        }

        // The last page has no Next. Its right-hand button uses homeButton and loads Splash, like
        // the home button on the first page.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(57f), guiUtils.ScreenHeightPercent(70f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenHeightPercent(7f)), string.Empty, homeButton))
        {
            Application.LoadLevel("Splash");
        }
    }

}
