/*
 * Steps through the menu scenes with the Engine helpers: each test seeds PlayerPrefs or GameUtils
 * statics, loads a scene, clicks drawn controls or sends keys and taps, then checks the scene
 * name, drawn texts and saved progress. Several tests show that a dialog or store window, while
 * open, takes the clicks meant for the menu behind it. Escape is sent as a key and needs a short
 * wait before the scene changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title, how-to-play, levels, completed and level pop-up screens, through the host's scenes.</summary>
public class ScreenTests : GameTest
{
    [Fact]
    public void IntroAsksForSplashAfterOneSecondAndNotBefore()
    {
        Load("Intro");
        // The switch to Splash happens between 0.9 and 1.1 s, and Splash has build index 1.
        Wait(0.9f);
        Assert.Equal("Intro", Engine.SceneName);
        Wait(0.2f);
        Assert.Equal("Splash", Engine.SceneName);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SplashLoadsSavedProgressAndTurnsTheShip()
    {
        PlayerPrefs.SetInt("CurrentLevel", 5);
        Load("Splash");
        // Loading Splash reads the saved level into GameUtils and fills the details of every level
        // up to index 8.
        Assert.Equal(5, GameUtils.CurrentLevel);
        Assert.NotNull(GameUtils.GetLevelDetails(8));
        Wait(1f);
        // In one second the ship turns about 20 degrees about y.
        Assert.InRange(GameObject.Find("PlayerShip").transform.rotation.eulerAngles.y, 19f, 21f);
    }

    [Theory]
    [InlineData("buttonHelp", "About")]
    [InlineData("buttonLevels", "Levels")]
    [InlineData("buttonPlay", "Main")]
    public void SplashButtonsLeadToTheirScenes(string button, string scene)
    {
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Load("Splash");
        Click(button);
        Assert.Equal(scene, Engine.SceneName);
        // Leaving Splash by any of these buttons keeps the saved level.
        Assert.Equal(4, GameUtils.CurrentLevel);
    }

    [Fact]
    public void SplashStoreButtonOpensThePurchasesWindow()
    {
        Load("Splash");
        Click("buttonStore");
        Assert.True(PurchasesWindow.Instance.ShowPurchasesWindow);
        // The store window stops time while it is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Drew("purchasesWindowStyle"));
        // While the window is open, the Levels button behind it does not leave the scene.
        Click("buttonLevels");
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void SplashAsksBeforeQuitting()
    {
        Load("Splash");
        Click("buttonExit");
        Assert.Contains("Quit Galactus?", Texts());
        Click("No");
        Assert.DoesNotContain("Quit Galactus?", Texts());
        // Escape opens the same quit question as the Exit button.
        Engine.Key(KeyCode.Escape);
        Wait(0.05f);
        Assert.Contains("Quit Galactus?", Texts());
        Click("Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HowToPlayTurnsItsThreePagesAndGoesHome()
    {
        Load("About");
        Assert.Contains("In the not too distant future...", Texts());
        Click("nextButton");
        Assert.Contains("Moving your fighter...", Texts());
        Click("nextButton");
        Assert.Contains("Weapons & Bombs", Texts());
        Click("backButton");
        Assert.Contains("Moving your fighter...", Texts());
        // Back from the second page returns to the first, whose Home button leads to Splash.
        Click("backButton");
        Click("homeButton");
        Assert.Equal("Splash", Engine.SceneName);

        Load("About");
        Engine.Key(KeyCode.Escape);
        Wait(0.05f);
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void LevelsShowsEachPlanetsScoreAtItsPlaceTheTicksAndTheTotal()
    {
        PlayerPrefs.SetInt("Level1Score", 1200);
        PlayerPrefs.SetInt("Level3Score", 300);
        PlayerPrefs.SetString("LevelCompleted_1", "True");
        // LoadGameDetails reads the seeded scores and completion before Levels draws them.
        GameUtils.LoadGameDetails();
        Load("Levels");
        DrawnControl korus = Engine.Drawn.First(c => c.Text == " KORUS - 1200");
        DrawnControl galactus = Engine.Drawn.First(c => c.Text == " GALACTUS - 0");
        // GUI rects grow downward, so a smaller y places the first planet above the last.
        Assert.True(korus.Rect.y < galactus.Rect.y);
        Assert.Contains(" ARETEMIS - 300", Texts());
        string[] icons = Engine.Drawn.Where(c => c.Texture != null && c.Texture.StartsWith("Icon")).Select(c => c.Texture).ToArray();
        // Nine planets: only level 1 is completed, so one green tick comes first and the other
        // eight are grey.
        Assert.Equal(new[] { "IconGreenTick" }.Concat(Enumerable.Repeat("IconGreyTick", 8)), icons);
        Assert.Contains("Total Score: ", Texts());
        // The total adds the saved scores: 1200 + 300 = 1500.
        Assert.Contains("1500", Texts());
    }

    [Theory]
    [InlineData(3, false, true, " OMEGA - 0", "Main")]
    [InlineData(1, true, true, " OMEGA - 0", "Main")]
    [InlineData(1, false, true, " OMEGA - 0", "Complete 'KORUS' First!")]
    [InlineData(1, true, false, " ARETEMIS - 0", "purchases")]
    public void ALevelOpensWhenPastItOrTheOneBeforeIsDone(int currentLevel, bool level1Done, bool fullVersion, string planet, string expected)
    {
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        PlayerPrefs.SetString("LevelCompleted_1", level1Done.ToString());
        PlayerPrefs.SetString("FullVersion", fullVersion.ToString());
        GameUtils.LoadGameDetails();
        Load("Levels");
        Click(planet);
        if (expected == "Main")
        {
            Assert.Equal("Main", Engine.SceneName);
            // Level 2 is named OMEGA in these cases, and only the full version reaches Main with
            // ARETEMIS, which would be level 3.
            Assert.Equal(planet == " OMEGA - 0" ? 2 : 3, GameUtils.CurrentLevel);
        }
        else if (expected == "purchases")
            Assert.True(PurchasesWindow.Instance.ShowPurchasesWindow);
        else
        {
            Assert.Contains(expected, Texts());
            Click("OK");
            // OK dismisses the message and the player stays on the Levels screen.
            Assert.DoesNotContain(expected, Texts());
            Assert.Equal("Levels", Engine.SceneName);
        }
    }

    [Fact]
    public void LevelsGoesBackAndOpensTheLeaderboard()
    {
        Load("Levels");
        Click("leaderboardButton");
        // The button opens the leaderboard page in the browser instead of a scene.
        Assert.Equal("http://www.leaderboard.example/Home/Leaderboard", Engine.LastOpenedUrl);
        Click("backButton");
        Assert.Equal("Splash", Engine.SceneName);
        Load("Levels");
        Engine.Key(KeyCode.Escape);
        Wait(0.05f);
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void CompletedTurnsTheTrophyShowsTheDisclaimerAndGoesHomeAtLevelOne()
    {
        GameUtils.CurrentLevel = 9;
        Load("Completed");
        Wait(1f);
        // The trophy turns about 20 degrees in a second, as the Splash ship does.
        Assert.InRange(GameObject.Find("Trophy").transform.rotation.eulerAngles.y, 19f, 21f);
        Click("emailDisclaimerButton");
        Assert.Contains("Why do we collect your name & email address?", Texts());
        Click("disclaimerBackButton");
        Assert.DoesNotContain("Why do we collect your name & email address?", Texts());
        // No service answers here: the post shows the error instead of the button.
        Engine.Type(1, "Ann");
        Engine.Step();
        Click("Post Your Score!");
        Assert.Contains(Texts(), t => t.StartsWith("An error occurred posting your score."));
        Assert.DoesNotContain("Post Your Score!", Texts());
        Click("homeButtonGS");
        Assert.Equal("Splash", Engine.SceneName);
        // Going home after the last level resets the saved level to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));
    }

    [Fact]
    public void LevelPopupShowsTheLevelResetsLivesAndOffersHomeOrNext()
    {
        GameUtils.CurrentLevel = 3;
        Controller_MainGame.livesCount = 1;
        Load("LevelPopup");
        Assert.True(Drew("level_3_Popup_Image"));
        // Loading the pop-up resets the lives to 3 even though 1 was set.
        Assert.Equal(3, Controller_MainGame.livesCount);
        Click("NEXT");
        Assert.Equal("Main", Engine.SceneName);
        Load("LevelPopup");
        Click("Home");
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void TappingTheButtonPlaysItsEffectAfterAMoment()
    {
        Load("Splash");
        Engine.Tap(GameObject.Find("ButtonPlanet"));
        Wait(0.3f);
        // The effect is not there at 0.3 s but is by 0.5 s.
        Assert.Null(GameObject.Find("ButtonEffect(Clone)"));
        Wait(0.2f);
        Assert.Equal(new Vector3(0, 0, 6), GameObject.Find("ButtonEffect(Clone)").transform.position);
    }

    [Fact]
    public void TheExceptionHandlerEchoesErrorsAndExceptionsAndTheFramesGoOn()
    {
        Load("Splash");
        // A missing ship makes Splash throw NullReferenceException on its frames.
        Script<Controller_SplashScreen>().playerShip = null;
        string printed = Printed(() =>
        {
            Debug.LogError("boom");
            Click("buttonLevels");
        });
        // The handler prints logged errors as "Error : ..." and thrown exceptions as "Exception :
        // ...", and the scene keeps running, so the click still loads Levels.
        Assert.StartsWith("Error : boom", printed);
        Assert.Contains("Exception : NullReferenceException", printed);
        Assert.Equal("Levels", Engine.SceneName);
    }
}
