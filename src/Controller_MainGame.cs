/*
 * Runs one level of a Unity shooter scene and draws its whole HUD. Start prepares the background,
 * the window rectangles and the per-level state, then starts ExecuteTheLevel. That coroutine plays
 * the level's script of spawn steps one after another, each as a nested coroutine, and after a
 * final wait calls StartNextLevel, which picks the completed screen, the demo-end window or the
 * next-level window. OnGUI draws the scores, lives, bombs, weapon picker, pause control and modal
 * windows, and freezes play by setting Time.timeScale to 0. Update ends timed freezes using real
 * time, and the public methods take hits, boss deaths, game over and score changes from outside.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Controller_MainGame : MonoBehaviour
{
    /// <summary>
    /// When true, turns on the diagnostic print and Debug.Log calls; every use of it only guards
    /// logging.
    /// </summary>
    private bool debug; 
    /// <summary>
    /// When true, TakeAHit ignores every hit, so neither playerDamageCounter nor livesCount drops
    /// from damage.
    /// </summary>
    private bool INVINCIBLEMODE;
  
    private GUIUtils guiUtils;
    /// <summary>
    /// GetHazardArray reads entries 0 to 3 and SpawnMultipleAsteroids picks from entries 0 to 2, so
    /// at least four prefabs are needed.
    /// </summary>
    public GameObject[] hazardObjects;
    /// <summary>
    /// Entry 0 is used by SpawnAsteroidMassive, and entries 1, 2 and 3 by the left, right and
    /// middle squadrons.
    /// </summary>
    public GameObject[] specialObjects;
    /// <summary>
    /// GetHazardArray adds entries 0 to 3 depending on the level, so four ship prefabs are needed.
    /// </summary>
    public GameObject[] enemyShips;
    /// <summary>
    /// Entry 0 is the weapon power-up from script step 1 and entry 2 is the bomb spawned by
    /// SpawnBomb.
    /// </summary>
    public GameObject[] powerups;
    /// <summary>
    /// Indexed by CurrentLevel - 1 in SpawnBoss; a null slot falls back to entry 0.
    /// </summary>
    public GameObject[] bosses;

    /// <summary>
    /// x is the half-width of the random horizontal spawn range, and y and z give the fixed spawn
    /// height and depth; power-ups spawn 5 units lower on z.
    /// </summary>
    public Vector3 spawnValues;
    /// <summary>
    /// Number of random hazards each SpawnWaves step creates.
    /// </summary>
    public int hazardCount;
    /// <summary>
    /// Gap between single spawns in a wave, and the pause after a power-up or a boss appears.
    /// </summary>
    public float spawnWait;
    /// <summary>
    /// Delay before a wave, squadron or massive asteroid appears.
    /// </summary>
    public float startWait;
    /// <summary>
    /// Wait after a wave and between boss checks; squadrons and the massive asteroid wait twice
    /// this long.
    /// </summary>
    public float waveWait;
    /// <summary>
    /// Delay between the last script step and StartNextLevel.
    /// </summary>
    public float nextLevelWait;

    /// <summary>
    /// Shared text object: it shows the three-part boss message and "Game Over!", it is cleared
    /// when a timed freeze ends, and its screen position anchors the game-over buttons.
    /// </summary>
    public GUIText gameOverText;
    public Texture2D scoreCoinTexture;
    public Texture2D scoreCoinStackTexture;
    /// <summary>
    /// Indexed by CurrentLevel - 1, so level 1 uses element 0 and level 9 uses element 8.
    /// </summary>
    public Material[] backgroundMaterials = new Material[9];
    public GUIStyle restartButton;
    public GUIStyle homeButton;
    public GUIStyle levelsButton;
    public GUIStyle pauseButton;
    public GUIStyle playButton;
    public GUIStyle storeButton;
    public GUIStyle leaderboardButton;
    public GUIStyle emailDisclaimerButton;
    public GUIStyle nextLevelButton;
    public GUIStyle scoreLabelStyle;
    public GUIStyle messageLabelStyle;
    public Font labelFont;
    public Font normalFont; 

    /// <summary>
    /// Both window rectangles get identical bounds in Start, and the level-2 window reuses
    /// disclaimerWindow.
    /// </summary>
    private Rect nextLevelWindow;
    private Rect disclaimerWindow;

    /// <summary>
    /// Set by GameOver; it stops the spawn loops after their current wait and swaps the HUD for the
    /// Levels and Restart buttons.
    /// </summary>
    private bool gameOver;
    /// <summary>
    /// Set by StartNextLevel in the normal branch, and keeps the next-level window open and time
    /// frozen until a button in it is pressed.
    /// </summary>
    private bool startingNextLevel;
    private bool level2Completed;
    /// <summary>
    /// Bound to the pause toggle in OnGUI.
    /// </summary>
    private bool pauseGame;

    /// <summary>
    /// This is static, so it outlives Application.LoadLevel. Every path that reloads or leaves the
    /// scene must set it back to 3 itself, as the Levels, Restart, back-button, next-level and
    /// end-of-game paths do.
    /// </summary>
    public static int livesCount = 3;
    public GUIStyle disclaimerBackButton;
    
   
    /// <summary>
    /// SpawnBoss spawns only while this is false and sets it after spawning, so each boss step
    /// creates one boss.
    /// </summary>
    private bool bossSpwaned;
    /// <summary>
    /// Keeps the SpawnBoss loop running; BossDestroyed and the Restart button clear it.
    /// </summary>
    private bool bossAlive; 
    
	/// <summary>
	/// One of these is chosen in OnGUI from livesCount (1, 2 or 3).
	/// </summary>
	public Texture2D playerLivesImage_1;
    public Texture2D playerLivesImage_2;
    public Texture2D playerLivesImage_3;
    public static int playerWeaponLevel;
    
    /// <summary>
    /// Hits left before a life is lost: 5 for the first life of a level (InitialiseLevel), then 3
    /// after each lost life.
    /// </summary>
    private int playerDamageCounter;
    
    public GUIStyle weaponsButton;
    public GUIStyle bombsButtonEnabled;
    public GUIStyle bombsButtonDisabled;
    public GUIStyle bombsButtonText;
    /// <summary>
    /// Indexed by GameUtils.WeaponLevelEnabled for the weapons window's title image, so it needs an
    /// entry for each value that field can take.
    /// </summary>
    public Texture2D[] weaponImages;
    public GUIStyle weaponSelectionButtonStyle;
  
    /// <summary>
    /// Both start true but Update clears them on the first frame with no timed freeze pending;
    /// SpawnPowerUp and SpawnBoss set them again.
    /// </summary>
    private bool displayPowerup = true;
    private bool displayMessage = true;
    private bool showWeaponsWindow;
    private Rect weaponsWindow;
    public GUIStyle powerupWindowStyle;
    public Texture2D[] powerupImages;
    /// <summary>
    /// Real-time deadline from PauseGameForSecs; Update ends the freeze once
    /// Time.realtimeSinceStartup passes it, and 0 means none pending.
    /// </summary>
    private float pauseGameUntilTime;
    private Rect powerupMessageWindow;
    /// <summary>
    /// The three arrays are read at the same index, CurrentLevel - 1, and make one phrase shown in
    /// three timed parts during a boss freeze: at level 1 the parts are "HERE", "COMES", "THE
    /// BOSS!". Each holds nine entries, one per level.
    /// </summary>
    private string[] messages = { "HERE","IS THAT","GET","BRACE","BRING","LET'S","NOW",
                                  "HERE", "BOSS" };
    private string[] messages2 = {  "COMES","ALL YOU'VE","READY!","YOURSELF!","IT", "GO!",
                                    "YOU'RE IN", "WE", "TIME" };
    private string[] messages3 = { "THE BOSS!", "GOT ?", "", "", "ON!", "","TROUBLE!", "GO!",
                                    "BABY!" };
 
    /// <summary>
    /// Used only in NextLevelWindowFunction to register the player and post the score.
    /// </summary>
    private ConnectorUtils connUtils; 
    /// <summary>
    /// Set after the first press of the post button, whether the post worked or a caught exception
    /// replaced the caption, so each window offers one attempt.
    /// </summary>
    private bool scorePosted;
    
    /// <summary>
    /// Caption of the post button; after a post it holds the rank or the error text, which is then
    /// shown as a label.
    /// </summary>
    private string PostButtonText = "Post Your Score!";
        
    /// <summary>
    /// Backing text for the name and email fields, limited to 20 and 100 characters by the
    /// GUI.TextField calls.
    /// </summary>
    public string playerNameText = string.Empty;
    public string playerEmailText = string.Empty;

    
    /// <summary>
    /// Opened by the info button in the next-level window and closed by the disclaimer's back
    /// button.
    /// </summary>
    private bool showDisclaimer;
    /// <summary>
    /// Set by StartNextLevel when the demo stops after level 2; cleared by the home button in that
    /// window.
    /// </summary>
    private bool showLevel2Done;
    public GUIStyle textBoxGS;

    // Use this for initialization
    void Start()
    {
        if(debug)
            print("MAIN SCENE - Current Level: " + GameUtils.CurrentLevel);

        // Starts the level coroutine before guiUtils is created; the first script steps wait or
        // spawn without using guiUtils.
        InitialiseLevel();
              
        guiUtils = new GUIUtils();

        connUtils = new ConnectorUtils(); 
               
        // The rectangles are computed once from the screen size through guiUtils, so they keep the
        // size they had when the scene started.
        nextLevelWindow = new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(15), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(70));
        disclaimerWindow = new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(15), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(70));
        
        weaponsWindow = new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(20), guiUtils.ScreenWidthPercent(90), guiUtils.ScreenHeightPercent(60));
        // The height is taken from a width helper, so the power-up window's height follows screen
        // width.
        powerupMessageWindow = new Rect(0, guiUtils.ScreenHeightPercent(30), guiUtils.ScreenWidthPercent(100), guiUtils.ScreenWidthPercent(44));

        // Font sizes are scaled from screen height through guiUtils rather than kept at fixed
        // point sizes.
        gameOverText.fontSize = guiUtils.ScreenHeightPercent(6);
        restartButton.fontSize = guiUtils.ScreenHeightPercent(5);
        homeButton.fontSize = guiUtils.ScreenHeightPercent(5);

        if(debug) print(GameUtils.PrintLevelCompletedStaus());
    }

    /// <summary>
    /// Resets all per-level state from GameUtils.CurrentLevel and starts ExecuteTheLevel; a scene
    /// reload runs it again through Start.
    /// </summary>
    private void InitialiseLevel()
    {
        if(debug) Debug.Log("Initialising Level .. " + GameUtils.CurrentLevel);
        // The Background object is optional; when found, it gets the level's material and a scroll
        // speed 0.5 faster per level, from -2.0 at level 1 to -6.0 at level 9, with -2.0 for any
        // other level.
        GameObject backgroundObj = GameObject.Find("Background");
        if(backgroundObj != null)
        {
            Renderer backgroundRenderer = backgroundObj.GetComponent<Renderer>();
            backgroundRenderer.material = backgroundMaterials[GameUtils.CurrentLevel - 1];
            BackGroundScroller scrollerScript = backgroundObj.GetComponent<BackGroundScroller>();
            switch(GameUtils.CurrentLevel)
            {    
                case 1:
                    scrollerScript.scrollSpeed = -2.0f;
                    break;
                case 2:
                    scrollerScript.scrollSpeed = -2.5f;
                    break;
                case 3:
                    scrollerScript.scrollSpeed = -3.0f;
                    break;
                case 4:
                    scrollerScript.scrollSpeed = -3.5f;
                    break;
                case 5:
                    scrollerScript.scrollSpeed = -4.0f;
                    break;
                case 6:
                    scrollerScript.scrollSpeed = -4.5f;
                    break;
                case 7:
                    scrollerScript.scrollSpeed = -5.0f;
                    break;    
                case 8:
                    scrollerScript.scrollSpeed = -5.5f;
                    break;
                case 9:
                    scrollerScript.scrollSpeed = -6.0f;
                    break;
                default:
                    scrollerScript.scrollSpeed = -2.0f;
                    break;
            }
        }
        GameUtils.InitialiseGame();
 
        // set backgrounds
        Renderer rend = GameObject.Find("Background_Tile").GetComponent<Renderer>();
        rend.material = backgroundMaterials[GameUtils.CurrentLevel - 1];

        gameOver = false;
        gameOverText.text = string.Empty;
        GameUtils.CurrentLevelScore = 0;
        // Gives the first life of each level five hits; TakeAHit resets the counter to 3 for later
        // lives.
        playerDamageCounter = 5; 
        bossSpwaned = false;
        // These two flags let the first boss step of the level spawn a boss.
        bossAlive = true;
        
        startingNextLevel = false;
        
        // Started last so the script runs with all flags already reset.
        StartCoroutine(ExecuteTheLevel());
    }

    void Update()
    {
        // The Android back key saves progress, restores three lives and leaves for the Levels
        // scene at any time, even mid-level.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
	        GameUtils.SaveGameDetails();
            livesCount = 3;
            Application.LoadLevel("Levels");
        }            

        if (!gameOver)
        {
            // Real time is used because Time.timeScale is 0 during a freeze. When no deadline is
            // pending, this branch runs on every frame and sets timeScale back to 1, so each pause
            // that OnGUI shows must set it to 0 again on every GUI pass.
            if (Time.realtimeSinceStartup > pauseGameUntilTime)
            {
                pauseGameUntilTime = 0;
                Time.timeScale = 1;
                displayPowerup = false;
                displayMessage = false;
                gameOverText.text = string.Empty;
            }
            else if (displayMessage)
            {
                if ((pauseGameUntilTime - Time.realtimeSinceStartup) > 1.3)
                {
                    gameOverText.text = messages[GameUtils.CurrentLevel - 1];
                }
                else if ((pauseGameUntilTime - Time.realtimeSinceStartup) > 0.7)
                {
                    gameOverText.text = messages2[GameUtils.CurrentLevel - 1];
                }
                else if ((pauseGameUntilTime - Time.realtimeSinceStartup) > 0)
                {
                    gameOverText.text = messages3[GameUtils.CurrentLevel - 1];
                }
            }
        }
    }

    void OnGUI()
    {
        // top left - current level score
        GUI.Box(new Rect(guiUtils.ScreenWidthPercent(1), guiUtils.ScreenHeightPercent(1), guiUtils.ScreenWidthPercent(7), guiUtils.ScreenWidthPercent(7)), scoreCoinTexture, new GUIStyle());
        // The score label's font is resized from the screen height on every pass before it is
        // used.
        scoreLabelStyle.fontSize = guiUtils.ScreenHeightPercent(3);
        // Shows the current level and its score, for example "L3: 250".
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(10), guiUtils.ScreenHeightPercent(1), guiUtils.ScreenWidthPercent(25), guiUtils.ScreenWidthPercent(25)), "L" + GameUtils.CurrentLevel + ": " + GameUtils.CurrentLevelScore.ToString(), scoreLabelStyle);

        // top right - total score
        GUI.Box(new Rect(guiUtils.ScreenWidthPercent(41), guiUtils.ScreenHeightPercent(1), guiUtils.ScreenWidthPercent(7), guiUtils.ScreenWidthPercent(7)), scoreCoinStackTexture, new GUIStyle());
        // The total leaves out the current level, so the two labels together give the full score.
        int totalScore = GameUtils.GetTotalScoreMinusCurrentLevel();
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(50), guiUtils.ScreenHeightPercent(1), guiUtils.ScreenWidthPercent(25), guiUtils.ScreenWidthPercent(25)), "Tot: " + totalScore, scoreLabelStyle);

        // The toggle's value is read back every GUI pass. While it is on, the game stays frozen
        // and the music paused until the play button or the toggle clears it.
        pauseGame = GUI.Toggle(new Rect(guiUtils.ScreenWidthPercent(87), guiUtils.ScreenHeightPercent(1), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), pauseGame, string.Empty, pauseButton);
        if (pauseGame)
        {
            GetComponent<AudioSource>().Pause();
            SetTimeScale(0);
            // The play button appears only while paused. Clearing pauseGame makes the toggle draw
            // as off on the next pass, and the else branch then unpauses the music.
            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(27), guiUtils.ScreenHeightPercent(35), guiUtils.ScreenWidthPercent(50), guiUtils.ScreenWidthPercent(50)), string.Empty, playButton))
            {
                SetTimeScale(1);
                pauseGame = false;
            }
        }
        else
        {
            GetComponent<AudioSource>().UnPause();
        }

        // bottom left - player lives
        if (!gameOver)
        {
            // Lives from 1 to 3 pick a matching image; 0 or any other value draws an empty box
            // instead.
            Texture2D livesImage = playerLivesImage_3;
            switch(livesCount)
            {
                case 0:
                    livesImage = null;
                    break;
                case 1:
                    livesImage = playerLivesImage_1;
                    break;
                case 2:
                    livesImage = playerLivesImage_2;
                    break;
                case 3:
                    livesImage = playerLivesImage_3;
                    break;
                default:
                    livesImage = null;
                    break;            
            }
            if(livesImage != null)
                GUI.Box(new Rect(guiUtils.ScreenWidthPercent(2), guiUtils.ScreenHeightMinPercent(7), guiUtils.ScreenWidthPercent(33), guiUtils.ScreenHeightPercent(6)), livesImage); 
            else
                GUI.Box(new Rect(guiUtils.ScreenWidthPercent(2), guiUtils.ScreenHeightMinPercent(7), guiUtils.ScreenWidthPercent(33), guiUtils.ScreenHeightPercent(6)), string.Empty); 
                
            // bottom centre - bombs available 
            GUIStyle btnStyle;
            // The bomb button's style shows whether a bomb is available.
            if(GameUtils.NumberOfBombs > 0)
                btnStyle = bombsButtonEnabled;
            else
                btnStyle = bombsButtonDisabled;

            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(60), guiUtils.ScreenHeightMinPercent(10), guiUtils.ScreenWidthPercent(14), guiUtils.ScreenWidthPercent(14)), string.Empty, btnStyle))
            {
                // Presses are ignored while paused. With bombs left, a press sets
                // GameUtils.DropTheBomb and spends one bomb; with none, it freezes time and opens
                // the purchases window unless that window is already showing.
                if (!pauseGame)
                {
                    if (GameUtils.NumberOfBombs > 0)
                    {
                        GameUtils.DropTheBomb = true;
                        GameUtils.NumberOfBombs--;
                    }
                    else
                    {
                        if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                        {
                            SetTimeScale(0);
                            PurchasesWindow.Instance.ShowPurchasesWindow = true;
                        }
                    }
                }
            }
            // The bomb count is drawn over the button only when at least one bomb is left.
            if (GameUtils.NumberOfBombs > 0)
            {
                bombsButtonText.fontSize = guiUtils.ScreenWidthPercent(5);
                GUI.Label(new Rect(guiUtils.ScreenWidthPercent(69), guiUtils.ScreenHeightMinPercent(11), guiUtils.ScreenWidthPercent(5), guiUtils.ScreenWidthPercent(5)), GameUtils.NumberOfBombs.ToString(), bombsButtonText);
            }

        
            // bottom right - show weapons menu 
            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightMinPercent(10), guiUtils.ScreenWidthPercent(14), guiUtils.ScreenWidthPercent(14)), string.Empty, weaponsButton))
            {
                // Toggles the weapons window, but not while paused or while the purchases window
                // is showing.
                if (!pauseGame && !PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    if (showWeaponsWindow)
                        showWeaponsWindow = false;
                    else
                        showWeaponsWindow = true;
                }
            }
            if (showWeaponsWindow)
            {                
                SetTimeScale(0);
                // Time is frozen on every pass while the window is open; the window's title is the
                // image for the highest enabled weapon.
                GUI.Window(1, weaponsWindow, WeaponsWindowFunction, weaponImages[GameUtils.WeaponLevelEnabled], new GUIStyle());
            }

            if(displayPowerup)
            {

                // PowerupWindowFunction draws nothing, so this window shows only the first
                // power-up image in its style.
                GUI.Window(3, powerupMessageWindow, PowerupWindowFunction, powerupImages[0], powerupWindowStyle);
            }
        }
        else
        {
            // After game over, time stays frozen and only the Levels and Restart buttons are
            // offered, placed below the text at its screen y plus eight times its font size.
            SetTimeScale(0);
            Vector3 headPos = Camera.main.WorldToScreenPoint(gameOverText.transform.position);

            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(30), headPos.y + gameOverText.fontSize*8, guiUtils.ScreenHeightPercent(7), guiUtils.ScreenHeightPercent(7)), string.Empty, levelsButton))
            {
                if(debug) Debug.Log("Clicked Levels");
                livesCount = 3;
                Application.LoadLevel("Levels");
            }
            // Restart destroys one object tagged Enemy_Boss and reloads the current scene, so
            // InitialiseLevel runs again with the same CurrentLevel and three lives.
            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(60), headPos.y + gameOverText.fontSize * 8, guiUtils.ScreenHeightPercent(7), guiUtils.ScreenHeightPercent(7)), string.Empty, restartButton))
            {
                if(debug) Debug.Log("Clicked Restart");
                GameObject bossObj = GameObject.FindGameObjectWithTag("Enemy_Boss");
                if (bossObj != null)
                {
                    if (debug) Debug.Log("Destroying Enemy Boss...");
                    GameObject.Destroy(bossObj);
                    bossAlive = false;
                }

                livesCount = 3;
                Application.LoadLevel(Application.loadedLevel);
            }
        }

        // Drawn only while the level is not lost; time stays frozen until a button in the window
        // is pressed.
        if (startingNextLevel && !gameOver)
        {
           SetTimeScale(0);
           GUI.Window(0, nextLevelWindow, NextLevelWindowFunction, string.Empty);
        }

        // Drawn after the next-level window, which stays open beneath it.
        if(showDisclaimer)
        {
            GUI.Window(0, disclaimerWindow, DisclaimerWindowFunction, string.Empty);
        }

        // Keeps time frozen on every pass until the home button leaves the scene.
        if(showLevel2Done)
        {
            SetTimeScale(0);
            GUI.Window(0, disclaimerWindow, Level2DoneWindowFunction, string.Empty);
        }
        
    }
    
    /// <summary>
    /// The pause and resume calls in OnGUI and its windows go through here; Update writes
    /// Time.timeScale directly.
    /// </summary>
    private void SetTimeScale(float val)
    {
        Time.timeScale = val;
    }
    
    /// <summary>
    /// Intentionally empty: the power-up window's content is only its title image.
    /// </summary>
    private void PowerupWindowFunction(int windowID)
    {
    }

    /// <summary>
    /// Draws six weapon buttons around a central close button: weapon 1 top middle, 2 and 3 on the
    /// right, 4 bottom middle, and 5 and 6 on the left. Button N selects weapon N, resumes time and
    /// closes only when WeaponLevelEnabled is at least N; otherwise it opens the purchases window.
    /// With WeaponLevelEnabled at 3, buttons 1 to 3 select and 4 to 6 go to purchases.
    /// </summary>
    private void WeaponsWindowFunction(int windowID)
    {
        // Each button uses a width-based size for both sides, so the buttons stay square.
        float buttonWidth = guiUtils.ScreenWidthPercent(18);
        float secondLeftButtonStartingX = guiUtils.ScreenWidthPercent(11);
        float middleButtonStartingX = guiUtils.ScreenWidthPercent(36);
        float rightButtonStartingX = guiUtils.ScreenWidthPercent(60);
        float sencondXStartingY = guiUtils.ScreenHeightPercent(14);
        float thirdXStartingY = guiUtils.ScreenHeightPercent(32);
        
        // 1st, normal shot
        if (GUI.Button(new Rect(middleButtonStartingX, guiUtils.ScreenHeightPercent(5), buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {
            // Weapon 1 has its own test: a level of 0 opens purchases and 1 or more selects it.
            if (GameUtils.WeaponLevelEnabled == 0)
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
            else if (GameUtils.WeaponLevelEnabled >= 1)
            {
                GameUtils.SelectedWeapon = 1;
                SetTimeScale(1);
                showWeaponsWindow = false;
            }
        }

        // 2nd, right
        if (GUI.Button(new Rect(rightButtonStartingX, sencondXStartingY, buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {
            if (GameUtils.WeaponLevelEnabled >= 2)
            {
                GameUtils.SelectedWeapon = 2;
                SetTimeScale(1);
                showWeaponsWindow = false;
            }
            else
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
        }

        // 3rd, right
        if (GUI.Button(new Rect(rightButtonStartingX, thirdXStartingY, buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {
            if (GameUtils.WeaponLevelEnabled >= 3)
            {
                GameUtils.SelectedWeapon = 3;
                SetTimeScale(1);
                showWeaponsWindow = false;
            }
            else
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
        }

        // 4th, bottom middle 
        if (GUI.Button(new Rect(middleButtonStartingX, guiUtils.ScreenHeightPercent(41), buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {
            if (GameUtils.WeaponLevelEnabled >= 4)
            {
               GameUtils.SelectedWeapon = 4;
               SetTimeScale(1);
               showWeaponsWindow = false;
            }
            else
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
        }

        // 5th, bottom left
        if (GUI.Button(new Rect(secondLeftButtonStartingX, thirdXStartingY, buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {

            if (GameUtils.WeaponLevelEnabled >= 5)
            {
                GameUtils.SelectedWeapon = 5;
                SetTimeScale(1);
                showWeaponsWindow = false;
            }
            else
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
        }

        // 6th, top left
        if (GUI.Button(new Rect(secondLeftButtonStartingX, sencondXStartingY, buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {          
            if (GameUtils.WeaponLevelEnabled >= 6)
            {
                GameUtils.SelectedWeapon = 6;
                SetTimeScale(1);
                showWeaponsWindow = false;
            }
            else
            {
                if (!PurchasesWindow.Instance.ShowPurchasesWindow)
                {
                    SetTimeScale(0);
                    PurchasesWindow.Instance.ShowPurchasesWindow = true;
                }
            }
        }

        // centre, close
        if (GUI.Button(new Rect(middleButtonStartingX, guiUtils.ScreenHeightPercent(23), buttonWidth, buttonWidth), string.Empty, weaponSelectionButtonStyle))
        {
            // Close only hides the window and resumes time; the selected weapon is kept.
            showWeaponsWindow = false;
            SetTimeScale(1);
        }
    }

    /// <summary>
    /// Shown after StartNextLevel has already advanced CurrentLevel, so the heading subtracts 1:
    /// finishing level 3 leaves CurrentLevel at 4 and shows "LEVEL 3 COMPLETED !".
    /// </summary>
    private void NextLevelWindowFunction(int windowID)
    {
        int spaceBetweenButtonAndText = guiUtils.ScreenHeightPercent(50);

        GUIStyle emailButtonStyle = new GUIStyle(GUI.skin.button);
        emailButtonStyle.fontSize = guiUtils.ScreenHeightPercent(3);
       
        string labelMessage = "Congratulations!";
        // These lines change the shared GUI.skin label style, so each block below sets size,
        // alignment and font again before drawing.
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
        GUI.skin.label.alignment = TextAnchor.UpperCenter; 
        GUI.skin.label.font = normalFont;
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(5), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(7)), labelMessage);
        
        labelMessage = "LEVEL " + (GameUtils.CurrentLevel - 1) + " COMPLETED !";
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(4);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.skin.label.font = labelFont;
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(10), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(7)), labelMessage);
        
        // With no stored name, the player enters a name and email; with a stored name and no post
        // yet, the stored details are shown instead.
        if (GameUtils.PlayerName == string.Empty || GameUtils.PlayerName == null)
        {
            labelMessage = "Enter a player name and valid email address to post your score to our online Leaderboard.";
            GUI.skin.textField.fontSize = guiUtils.ScreenHeightPercent(3);
            GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.font = normalFont;
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(17), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(15)), labelMessage);
            
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(33), guiUtils.ScreenWidthPercent(30), guiUtils.ScreenHeightPercent(5)), "Name: ");
            playerNameText = GUI.TextField(new Rect(guiUtils.ScreenWidthPercent(25), guiUtils.ScreenHeightPercent(33), guiUtils.ScreenWidthPercent(50), guiUtils.ScreenHeightPercent(5)), playerNameText, 20);

            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(40), guiUtils.ScreenWidthPercent(30), guiUtils.ScreenHeightPercent(5)), "Email: ");
            playerEmailText = GUI.TextField(new Rect(guiUtils.ScreenWidthPercent(25), guiUtils.ScreenHeightPercent(40), guiUtils.ScreenWidthPercent(50), guiUtils.ScreenHeightPercent(5)), playerEmailText, 100);

            // Opens the disclaimer window over this one.
            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(75), guiUtils.ScreenHeightPercent(40), guiUtils.ScreenWidthPercent(8), guiUtils.ScreenWidthPercent(8)), string.Empty, emailDisclaimerButton))
            {
             	showDisclaimer = true;
            }
        }
        else if(!scorePosted)
        {
            labelMessage = "Post your score to our online Leaderboard and see where you rank.";
            GUI.skin.textField.fontSize = guiUtils.ScreenHeightPercent(3);
            GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.font = normalFont;
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(20), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(15)), labelMessage);
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(33), guiUtils.ScreenWidthPercent(88), guiUtils.ScreenHeightPercent(7)), "Name: " + GameUtils.PlayerName);
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(40), guiUtils.ScreenWidthPercent(88), guiUtils.ScreenHeightPercent(7)), "Email: " + GameUtils.PlayerEmail);
        }

        // GUI.Button is the left operand of the condition, so the button is always drawn and the
        // name test decides only whether a press counts.
        if (!scorePosted)
        {
            // Without a stored name, a press with a blank name field does nothing, so no player is
            // registered without a name.
            if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(20), spaceBetweenButtonAndText, guiUtils.ScreenWidthPercent(50), guiUtils.ScreenWidthPercent(12)), PostButtonText, emailButtonStyle)
                && (playerNameText.Trim() != string.Empty || !string.IsNullOrEmpty(GameUtils.PlayerName)))
            {
                // A non-empty field replaces the stored value with its trimmed text; an empty
                // field keeps the stored one.
                if (playerNameText != string.Empty)
                    GameUtils.PlayerName = playerNameText.Trim();

                if (playerEmailText != string.Empty)
                    GameUtils.PlayerEmail = playerEmailText.Trim();
                
                try
                {
                    // The player is registered only while GameUtils.PlayerDetailsPosted is false,
                    // and the score is posted on every attempt; the rank returned by PostScore
                    // goes into the button caption.
                    if (!GameUtils.PlayerDetailsPosted)
                    {                              
                        connUtils.PostPlayer();      
                        GameUtils.PlayerDetailsPosted = true;                   
                    }
                  
                    GameUtils.CurrentRank = connUtils.PostScore();     
                    PostButtonText = "Thanks for Posting you Score! \n\nYou are currenlty ranked\n\n #" + GameUtils.CurrentRank + "\n\n on our Leaderboard.\n\nNow onto the next level...";
                }
                catch(System.Web.Services.Protocols.SoapException e)
                {
                    Debug.Log("Soap Exception Caught: " + e.Message + "/n" + e.StackTrace);
                    PostButtonText = "An error occurred posting your score. \n\nPlease check your internet connection,\n\n or try again later...";
                
                }
                catch(System.Net.WebException e)
                {
                    Debug.Log("Web Exception Caught: " + e.Message + "/n" + e.StackTrace);
                    PostButtonText = "An error occurred posting your score. \n\nPlease check your internet connection,\n\n or try again later...";
                }
                // Marked as posted and saved even when the post failed, so the window next shows
                // the caption as a label instead of the button.
                scorePosted = true; 
                GameUtils.SaveGameDetails();
            }
        }
        else
        {
            // After posting, the caption text (the rank or the error) is shown as a plain label.
            GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(3);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.skin.label.font = normalFont;
            GUI.Label(new Rect(guiUtils.ScreenWidthPercent(5), guiUtils.ScreenHeightPercent(20), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(40)), PostButtonText);
        }

        // No lives reset is needed here because StartNextLevel already set livesCount to 3 before
        // opening this window.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(15), guiUtils.ScreenHeightPercent(62), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, levelsButton))
        {
            Application.LoadLevel("Levels");
            SetTimeScale(1);
        }

        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(40), guiUtils.ScreenHeightPercent(62), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, leaderboardButton))
        {
            // Opens the leaderboard address stored in GameUtils and resumes time; this window
            // stays open.
            Application.OpenURL(GameUtils.LeaderBoardURL);
            SetTimeScale(1);
        }

        // startingNextLevel is cleared and time resumed before loading the Main scene.
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(65), guiUtils.ScreenHeightPercent(62), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, nextLevelButton))
        {
            startingNextLevel = false;
            SetTimeScale(1);
            Application.LoadLevel("Main");
        }
    }

        
    /// <summary>
    /// Shows why the name and email are collected; Back closes only this window.
    /// </summary>
    private void DisclaimerWindowFunction(int windowID)
    {
        string labelMessage = "Why do we collect your name & email address?";
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(4);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft; 
        GUI.skin.label.font = normalFont;
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(4), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(12)), labelMessage);
        

        labelMessage = "We often hold competitions and prize giveaways and in order to be able to contact you to award you prizes, we need to collect your name and email address.";
        labelMessage += "\n\nIf you enter an invalid email address and you win a prize we won't be able to contact you and the prize will go to the next vaild entrant. That would really suck, so enter it correctly :)";
        labelMessage += "\n\nWe promise to NEVER disclose your email address to any 3rd parties or marketing companies and we will NEVER spam you, because everyone hates spam and so do we!";
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(2);
        GUI.skin.label.alignment = TextAnchor.UpperLeft; 
        GUI.skin.label.font = normalFont;      
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(7), guiUtils.ScreenHeightPercent(18), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(60)), labelMessage);
  
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(40), guiUtils.ScreenHeightPercent(55), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, disclaimerBackButton))
        {
            showDisclaimer = false;
        }    
    }
    
    /// <summary>
    /// Shown when the demo stops after level 2. The home button advances CurrentLevel and saves, so
    /// progress moves past the level just finished, then restores lives and time before loading the
    /// Splash scene.
    /// </summary>
    private void Level2DoneWindowFunction(int windowID)
    {
        string labelMessage = "Level 2 Completed!";
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(6);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter; 
        GUI.skin.label.font = normalFont;
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(6), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(15)), labelMessage);
        

        labelMessage = "To continue playing the game, purchase the Levels pack from the Purchases Screen and help to save the remaining Realms!";
        GUI.skin.label.fontSize = guiUtils.ScreenHeightPercent(4);
        GUI.skin.label.alignment = TextAnchor.UpperLeft; 
        GUI.skin.label.font = normalFont;      
        GUI.Label(new Rect(guiUtils.ScreenWidthPercent(6), guiUtils.ScreenHeightPercent(25), guiUtils.ScreenWidthPercent(80), guiUtils.ScreenHeightPercent(60)), labelMessage);
  
        if (GUI.Button(new Rect(guiUtils.ScreenWidthPercent(40), guiUtils.ScreenHeightPercent(55), guiUtils.ScreenWidthPercent(10), guiUtils.ScreenWidthPercent(10)), string.Empty, homeButton))
        {
            showLevel2Done = false;
            GameUtils.CurrentLevel++;
            GameUtils.SaveGameDetails();
            livesCount = 3;
            SetTimeScale(1);
            Application.LoadLevel("Splash");
        }    
    }

    /// <summary>
    /// Runs the level's script from GameUtils.GetLevelDetails(CurrentLevel - 1). Each code starts a
    /// step and waits for it to finish, because yielding a started coroutine waits for it: 0 is a
    /// wave, 1 a power-up, 2 the massive asteroid, 3 a boss, and 4 to 6 squadrons; other codes are
    /// skipped. WaitForSeconds uses scaled time, so frozen time also stalls the script.
    /// </summary>
    IEnumerator ExecuteTheLevel()
    {
        foreach(int spawnType in GameUtils.GetLevelDetails(GameUtils.CurrentLevel - 1))
        {
            switch(spawnType)
            {
                case 0:
                    yield return StartCoroutine(SpawnWaves());
                    break;
                case 1:
                    yield return StartCoroutine(SpawnPowerUp(0, new Vector3(0, 0, 20), new Quaternion()));
                    break;
                case 2:
                    yield return StartCoroutine(SpawnAsteroidMassive());
                    break;
                case 3:
                    // Resetting the flags here lets a second boss code in the same script spawn
                    // another boss after the first dies.
                    bossAlive = true;
                    bossSpwaned = false;
                    yield return StartCoroutine(SpawnBoss());
                    break;
                case 4:
                    yield return StartCoroutine(SpawnLeftSquadron());
                    break;
                case 5:
                    yield return StartCoroutine(SpawnRightSquadron());
                    break;
                case 6:
                    yield return StartCoroutine(SpawnMiddleSquadron());
                    break;
                default:
                    break;
            }
            
            // Game over is checked only between steps, so a step that is running finishes its
            // current wait first.
            if(gameOver) break;
        }        
        // When every step has finished and the game is not lost, the level ends after
        // nextLevelWait.
        if (!gameOver)
        {
            yield return new WaitForSeconds(nextLevelWait);
            StartNextLevel();
        }
    }

    /// <summary>
    /// Builds the pool of prefabs a wave picks from: always hazardObjects 0 to 3, plus enemy ships
    /// that vary by level, with all four ships at levels 7 to 9 and the level-1 set for any other
    /// level. Picks are uniform over the pool, so at level 2 each of six prefabs has a 1 in 6
    /// chance and the order inside the pool has no effect.
    /// </summary>
    ArrayList GetHazardArray()
    {
        ArrayList hazards = new ArrayList();

        switch (GameUtils.CurrentLevel)
        {
            case 1:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                break;
            case 2:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                hazards.Add(enemyShips[1]);
                break;
            case 3:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[2]);
                break;
            case 4:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[2]);
                hazards.Add(enemyShips[3]);
                break;
            case 5:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[0]);
                hazards.Add(enemyShips[3]);
                break;
            case 6:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[2]);
                hazards.Add(enemyShips[0]);
                break;
            case 7:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[2]);
                hazards.Add(enemyShips[3]);
                break;
            case 8:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[2]);
                hazards.Add(enemyShips[3]);
                break;
            case 9:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                hazards.Add(enemyShips[1]);
                hazards.Add(enemyShips[2]);
                hazards.Add(enemyShips[3]);
                break;
            default:
                hazards.Add(hazardObjects[0]);
                hazards.Add(hazardObjects[1]);
                hazards.Add(hazardObjects[2]);
                hazards.Add(hazardObjects[3]);
                hazards.Add(enemyShips[0]);
                break;
        }

        return hazards;
    }

    /// <summary>
    /// Ends a level in one of three ways, and each calls GameUtils.SetCurrentLevelCompleted before
    /// any change to CurrentLevel.
    /// </summary>
    void StartNextLevel()
    {
        if(debug)
        {
            Debug.Log("StartNextLevel:  GameUtils.CurrentLevel = " + GameUtils.CurrentLevel + ", GameUtils.fullVersion = " + GameUtils.fullVersion);
        }
        // Tested first, so reaching MaxLevels goes to the Completed scene even when the demo test
        // below would also match.
        if (GameUtils.CurrentLevel == GameUtils.MaxLevels)
        {
            GameUtils.SetCurrentLevelCompleted();
            GameUtils.GameCompleted = true;
            GameUtils.SaveGameDetails();
            livesCount = 3;
            Application.LoadLevel("Completed");
        }
        else if(GameUtils.CurrentLevel >= 2 && !GameUtils.fullVersion)
        {
            GameUtils.SetCurrentLevelCompleted();
            GameUtils.level2Completed = true;
       		showLevel2Done = true;
        }
        else
        {
            // Normal advance: CurrentLevel is incremented and saved, then the next-level window
            // opens.
            GameUtils.SetCurrentLevelCompleted();
            GameUtils.CurrentLevel++;
            if(debug) Debug.Log("StartNextLevel : SaveGameDetails ");
            GameUtils.SaveGameDetails();
            livesCount = 3;
            bossSpwaned = false;
            startingNextLevel = true;
        }
    }

    /// <summary>
    /// Hits count down playerDamageCounter, and reaching 0 costs a life and sets the counter to 3.
    /// On a fresh level the first life takes five hits and each later one three. livesCount is not
    /// checked against zero here.
    /// </summary>
    public void TakeAHit()
    {
        if(!INVINCIBLEMODE) 
        {
            playerDamageCounter--;
            if (playerDamageCounter == 0)
            {
                livesCount--;
                playerDamageCounter = 3;
            }
        }
    }

    /// <summary>
    /// Clearing bossAlive lets the SpawnBoss loop end after its current waveWait wait.
    /// </summary>
    public void BossDestroyed()
    {
        if(debug) Debug.Log("BossDestroyed. ");
        bossAlive = false;
    }

    /// <summary>
    /// Saves progress, shows "Game Over!" and sets gameOver, which stops the spawn loops and
    /// switches OnGUI to the game-over buttons.
    /// </summary>
    public void GameOver()
    {
        GameUtils.SaveGameDetails();
        gameOverText.text = "Game Over!";
        gameOver = true;
    }

    /// <summary>
    /// Spawns the power-up only when the level and the weapon level pair up (level 1 with 0, 3 with
    /// 1, 5 with 2, 6 with 3, 7 with 4, 8 with 5), so a player who already has the upgrade does not
    /// get it again. At level 3 with WeaponLevelEnabled at 2, nothing spawns and the step ends at
    /// once.
    /// </summary>
    IEnumerator SpawnPowerUp(int index, Vector3 transPosition, Quaternion transRotation)
    {
        if(debug) print("GameUtils.CurrentLevel: " + GameUtils.CurrentLevel 
                      + ",GameUtils.WeaponLevelEnabled: " + GameUtils.WeaponLevelEnabled);

        bool spawnIt = false;
        switch(GameUtils.CurrentLevel)
        {
            case 1: 
                    if (GameUtils.WeaponLevelEnabled == 0)
                        spawnIt = true;
                    break;
            case 3: 
                    if (GameUtils.WeaponLevelEnabled == 1)
                        spawnIt = true;
                    break;
            case 5: 
                    if (GameUtils.WeaponLevelEnabled == 2)
                        spawnIt = true;
                    break;
            case 6: 
                    if (GameUtils.WeaponLevelEnabled == 3)
                        spawnIt = true;
                    break;
            case 7: 
                    if (GameUtils.WeaponLevelEnabled == 4)
                        spawnIt = true;
                    break;
            case 8: 
                    if (GameUtils.WeaponLevelEnabled == 5)
                        spawnIt = true;
                    break;
        }

        if(spawnIt)
        {
            // Freezes play for one real second and shows the power-up window; Update lifts the
            // freeze.
            PauseGameForSecs(1);        
            displayPowerup = true;
            GameObject hazard = powerups[index];
            // Spawned at a random x, 5 units nearer on z than other hazards.
            Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z-5);
            Quaternion spawnRotation = Quaternion.identity;
            hazard = Instantiate (hazard, spawnPosition, spawnRotation) as GameObject;
            GameObject playerObj = GameObject.Find("Player");
            if(playerObj != null)
            {
                Transform playerTrans = playerObj.transform;
                if(playerTrans != null)
                {
                    // If a "Player" object exists, the power-up is turned to face it.
                    hazard.gameObject.transform.LookAt(playerTrans, Vector3.forward);
                }
            }
            // This scaled wait only starts counting after the one-second freeze ends.
            yield return new WaitForSeconds (spawnWait);
        }
    }

    /// <summary>
    /// Freezes time now and records the real-time deadline at which Update will resume it.
    /// </summary>
    private void PauseGameForSecs(float seconds)
    {
        pauseGameUntilTime = Time.realtimeSinceStartup + seconds;
        SetTimeScale(0);            
    }

    /// <summary>
    /// Spawns hazardCount random hazards from the level's pool, one per spawnWait, after startWait,
    /// then waits waveWait so waves do not overlap.
    /// </summary>
    IEnumerator SpawnWaves ()
    {
        ArrayList hazards = GetHazardArray();

        yield return new WaitForSeconds (startWait);

        for(int i = 0; i < hazardCount; i++)
        {
            GameObject hazard = (GameObject)hazards[UnityEngine.Random.Range(0, hazards.Count)];

            Done_Mover moverScript = hazard.GetComponent<Done_Mover>();
            if(moverScript != null)
            {
                // The prefab's own mover is changed before cloning, so the copy inherits it:
                // startSpeed -5 at level 3 gives speed -8. Because the prefab itself is changed,
                // the value is also set on it for later spawns.
                moverScript.speed = moverScript.startSpeed - GameUtils.CurrentLevel; // speed up the enemys 
            }

            Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);

            Quaternion spawnRotation = Quaternion.identity;
            Instantiate (hazard, spawnPosition, spawnRotation);
            yield return new WaitForSeconds (spawnWait);
            // A game over ends the wave early, but the waveWait below still runs before the script
            // checks gameOver.
            if(gameOver) break;
        }

        yield return new WaitForSeconds (waveWait);
    }

    /// <summary>
    /// Public entry point that runs SpawnBomb as a coroutine on this component.
    /// </summary>
    public void SpawnBombPU()
    {
        StartCoroutine(SpawnBomb());
    }

    IEnumerator SpawnBomb()
    {
        // Spawns the bomb power-up at a random x; the final wait only delays the end of this
        // coroutine, since nothing follows it.
        GameObject hazard = powerups[2];
        if(hazard != null)
        {
            if(debug) print ("Spawning Bomb");
            Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
            Instantiate (hazard, spawnPosition, Quaternion.identity);
        }
        
        yield return new WaitForSeconds (startWait);
    }

    /// <summary>
    /// Configures the left squadron prefab's curve mover to travel from (-6, 0, 28) to (25, 0, -10)
    /// in 4 seconds, then spawns it at the start point. The step waits twice waveWait so the flight
    /// can finish.
    /// </summary>
    IEnumerator SpawnLeftSquadron()
    {
        yield return new WaitForSeconds (startWait);
        GameObject squadron = specialObjects[1];
        Vector3 spawnPosition = new Vector3(-6, 0, 28);
        FollowCurveMover moverScript = squadron.GetComponent<FollowCurveMover>();
        if(moverScript != null)
        {
            moverScript.startPosition = spawnPosition; 
            moverScript.endPosition = new Vector3(25, 0, -10);          
            moverScript.bending = Vector3.left;
            moverScript.timeToTravel = 4;
        }
        Quaternion spawnRotation = Quaternion.identity;
        Instantiate (squadron, spawnPosition, spawnRotation);
        yield return new WaitForSeconds (waveWait*2);
    }

    /// <summary>
    /// Mirror of the left squadron, from (6, 0, 28) to (-25, 0, -10), bent the same way.
    /// </summary>
    IEnumerator SpawnRightSquadron()
    {
        yield return new WaitForSeconds (startWait);
        GameObject squadron = specialObjects[2];
        Vector3 spawnPosition = new Vector3(6, 0, 28);

        FollowCurveMover moverScript = squadron.GetComponent<FollowCurveMover>();
        if(moverScript != null)
        {
            moverScript.startPosition = spawnPosition;   
            moverScript.endPosition = new Vector3(-25, 0, -10);       
            moverScript.bending = Vector3.left;
            moverScript.timeToTravel = 4;
        }
        Quaternion spawnRotation = Quaternion.identity;
        Instantiate (squadron, spawnPosition, spawnRotation);
        yield return new WaitForSeconds (waveWait*2);
    }

    /// <summary>
    /// Straight-down squadron from (0, 0, 30) to (0, 0, -10), with the same bending and travel
    /// time.
    /// </summary>
    IEnumerator SpawnMiddleSquadron()
    {
        yield return new WaitForSeconds (startWait);
        GameObject squadron = specialObjects[3];
        Vector3 spawnPosition = new Vector3(0, 0, 30);
        FollowCurveMover moverScript = squadron.GetComponent<FollowCurveMover>();
        if(moverScript != null)
        {
            moverScript.startPosition = spawnPosition;   
            moverScript.endPosition = new Vector3(0, 0, -10);  
            moverScript.bending = Vector3.left;
            moverScript.timeToTravel = 4;
        }
        Quaternion spawnRotation = Quaternion.identity;
        Instantiate (squadron, spawnPosition, spawnRotation);
        yield return new WaitForSeconds (waveWait*2);
    }


    /// <summary>
    /// Speeds up the massive asteroid prefab and its direct child named Asteroid_Massive by the
    /// current level, using the same formula as SpawnWaves, then spawns it at a random x and waits
    /// twice waveWait.
    /// </summary>
    IEnumerator SpawnAsteroidMassive()
    {
        yield return new WaitForSeconds (startWait);
        GameObject asteroid = specialObjects[0];

        Done_Mover moverScript = asteroid.GetComponent<Done_Mover>();
        if(moverScript != null)
        {
            moverScript.speed = moverScript.startSpeed - GameUtils.CurrentLevel; // speed up the enemys 
        }

        // Iterating a Transform visits only direct children, so a deeper Asteroid_Massive would
        // not be sped up.
        foreach(Transform childTransform in asteroid.transform)
        {
            if(debug) print("Transform Name: " + childTransform.name);
            if(childTransform.name.Equals("Asteroid_Massive"))
            {
                if(debug) print("Got Asteroid Massive");
                Done_Mover asteroidMoverScr = childTransform.gameObject.GetComponent<Done_Mover>();
                if(asteroidMoverScr != null)
                {
                    if(debug) print("Got Mover script, setting speed: ");
                    asteroidMoverScr.speed = asteroidMoverScr.startSpeed - GameUtils.CurrentLevel;
                }
            }
        }
        
        Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
        Quaternion spawnRotation = Quaternion.identity;
        Instantiate (asteroid, spawnPosition, spawnRotation);
        yield return new WaitForSeconds (waveWait*2);

    }

    /// <summary>
    /// Spawns numAsteroids copies of hazardObjects 0 to 2 at the given transform's position, each
    /// aimed at a random x from -6 to 5 at z 20; zero or negative counts spawn nothing. The
    /// parameter hides the component's own transform, so the burst starts where the caller says.
    /// </summary>
    public void SpawnMultipleAsteroids(int numAsteroids, Transform transform)
    {
        for(int i=0; i< numAsteroids; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so entry 3 is never picked
            // here.
            GameObject hazard = hazardObjects[UnityEngine.Random.Range(0, 3)];
            int aimPos = UnityEngine.Random.Range(-6, 6);
            Quaternion spawnRotation = Quaternion.identity;
            GameObject asteroid = Instantiate (hazard, transform.position, spawnRotation) as GameObject;
            if(asteroid != null)
               asteroid.transform.LookAt(new Vector3(aimPos, 0, 20)); 
        }
    }

    /// <summary>
    /// Announces and spawns the level's boss, then waits in waveWait steps until BossDestroyed
    /// clears bossAlive or the game is lost, so the script does not move on while the boss lives.
    /// </summary>
    IEnumerator SpawnBoss ()
    {
        while(bossAlive)
        {
            if(!bossSpwaned) 
            {
                // The 2-second real-time freeze shows the three-part boss message; the scaled
                // 2-second wait after it only counts once play resumes, so the boss appears about
                // two game seconds after the message.
                PauseGameForSecs(2);
                displayMessage = true;    
                yield return new WaitForSeconds(2);
                GameObject hazard = bosses[GameUtils.CurrentLevel-1];
                if(hazard == null)
                    hazard = bosses[0];
                Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                Quaternion spawnRotation = Quaternion.identity;
                Instantiate (hazard, spawnPosition, spawnRotation);
                bossSpwaned = true;
                yield return new WaitForSeconds (spawnWait);
            }
            yield return new WaitForSeconds (waveWait);
            if(gameOver) break;
        }

        // A short pause after the boss before the script goes on to its next step.
        yield return new WaitForSeconds(2);

    }

    /// <summary>
    /// Returns the static count, which carries across scene loads.
    /// </summary>
    public int GetPlayerLives()
    {
        return livesCount;
    }

	/// <summary>
	/// Writes the static count directly, with no range check; OnGUI draws an empty lives box for
	/// values outside 1 to 3.
	/// </summary>
	public static void SetPlayerLives(int val)
    {
        livesCount = val;
    }

    /// <summary>
    /// Score is kept in GameUtils, which OnGUI reads for the level score label.
    /// </summary>
    public void AddToScore(int newScoreValue)
    {
        GameUtils.AddToCurrentLevelScore(newScoreValue);
    }
}
