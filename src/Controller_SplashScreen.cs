/*
 * Runs the title menu. Awake loads saved game details and initialises GameUtils, Start sizes the
 * GUI from screen percentages, Update spins the displayed ship and carries out a quit, and OnGUI
 * draws the buttons. Each button's action is skipped while PurchasesWindow is open. The exit
 * dialog only sets flags that OnGUI and Update act on in later frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_SplashScreen : MonoBehaviour 
{
    public GUIStyle howToPlayButton;
    public GUIStyle playButton;
    public GUIStyle heading;

    public GameObject playerShip;
    public GameObject weapon;

    private GUIUtils guiUtils;

    public GUIStyle buttonHelp, buttonStore, buttonLevels, buttonPlay, buttonExit;
    /// <summary>
    /// Side of the four small square buttons, 9% of screen height.
    /// </summary>
    private float buttonWidth;

    /// <summary>
    /// Set by the Exit button or the Android back key; OnGUI draws the dialog while it stays true.
    /// </summary>
    private bool showExitDialog;
    private Rect exitWindowRect;
    public GUIStyle exitWindowStyle, exitLabelStyle;
    /// <summary>
    /// Set by the dialog's Yes; Update calls Application.Quit once it sees the flag.
    /// </summary>
    private bool quitGame;

    /// <summary>
    /// Awake runs before any Start in the scene, so game state is loaded before anything reads it.
    /// </summary>
    void Awake()
    {
        GameUtils.LoadGameDetails();
        GameUtils.InitialiseGame();
    }

    void Start () 
	{
        ExceptionHandler.SetupExceptionHandling();
        guiUtils = new GUIUtils ();
        playButton.fontSize = guiUtils.ScreenHeightPercent (6f);
        howToPlayButton.fontSize = guiUtils.ScreenHeightPercent (6f);

        buttonWidth = guiUtils.ScreenHeightPercent(9f);
        exitWindowRect = new Rect(guiUtils.ScreenWidthPercent(5f), guiUtils.ScreenHeightPercent(40f), guiUtils.ScreenWidthPercent(90f), guiUtils.ScreenHeightPercent(20f));
    }

    void Update ()
    {
        // Spins the ship 20 degrees per second about y, scaled by deltaTime so the rate does not
        // depend on frame rate.
        playerShip.transform.Rotate(0f, 20f * Time.deltaTime, 0f);

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the back button arrives as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                showExitDialog = true;
            }
        }

        if (quitGame)
        {
            Application.Quit();
        }
    }

    void OnGUI()
    {

        GUI.Label
        (
            new Rect(guiUtils.ScreenWidthPercent(05f), guiUtils.ScreenHeightPercent(7f), guiUtils.ScreenWidthPercent(90f), guiUtils.ScreenWidthPercent(13f)),
            string.Empty,
            heading
        );

        // GUI.Button is evaluated first, so a click is consumed even when the purchases window
        // blocks the action.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(64f), guiUtils.ScreenHeightMinPercent(18f), buttonWidth, buttonWidth), string.Empty, buttonHelp) && !PurchasesWindow.Instance.ShowPurchasesWindow)
        {
            Application.LoadLevel("About");
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(64f), guiUtils.ScreenHeightMinPercent(33f), buttonWidth, buttonWidth), string.Empty, buttonStore) && !PurchasesWindow.Instance.ShowPurchasesWindow)
        {
            // Pausing time zeroes deltaTime, which freezes the ship spin while the store is open.
            Time.timeScale = 0f;
            PurchasesWindow.Instance.ShowPurchasesWindow = true;
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightMinPercent(18f), buttonWidth, buttonWidth), string.Empty, buttonExit) && !PurchasesWindow.Instance.ShowPurchasesWindow)
        {
            showExitDialog = true;
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightMinPercent(33f), buttonWidth, buttonWidth), string.Empty, buttonLevels) && !PurchasesWindow.Instance.ShowPurchasesWindow)
        {
            Application.LoadLevel ("Levels");
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(27f), guiUtils.ScreenHeightMinPercent(73f), guiUtils.ScreenWidthPercent(50f), guiUtils.ScreenWidthPercent(50f)), string.Empty, buttonPlay) && !PurchasesWindow.Instance.ShowPurchasesWindow)
        {
            // Without the full version play always starts at level 1; otherwise CurrentLevel keeps
            // its existing value.
            if (!GameUtils.fullVersion)
            {
                GameUtils.CurrentLevel = 1;
            }
            Application.LoadLevel("Main");
        }

        if (showExitDialog)
        {
            // Window id 1 identifies the dialog to IMGUI, and ExitWindowFunction draws its
            // contents.
            GUI.Window(1, exitWindowRect, ExitWindowFunction, string.Empty, exitWindowStyle);

        }
    }

    /// <summary>
    /// Runs inside GUI.Window on each GUI event, rebuilding the button style every time. Positions
    /// are relative to exitWindowRect, not the screen.
    /// </summary>
    void ExitWindowFunction(int windowID)
    {

        exitLabelStyle.fontSize = guiUtils.ScreenHeightPercent(3f);

        GUIStyle btnStyle = new GUIStyle(GUI.skin.button);
        btnStyle.fontSize = guiUtils.ScreenHeightPercent(3f);

        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(5f), guiUtils.ScreenWidthPercent(50f), guiUtils.ScreenWidthPercent(7f)), "Quit Galactus?", exitLabelStyle);
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(12f), guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(5f)), "No", btnStyle))
        {
            showExitDialog = false;
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(50f), guiUtils.ScreenHeightPercent(12f), guiUtils.ScreenWidthPercent(20f), guiUtils.ScreenHeightPercent(5f)), "Yes", btnStyle))
        {
            // The quit itself happens in the next Update through quitGame.
            showExitDialog = false;
            quitGame = true;
        }
    }
}
