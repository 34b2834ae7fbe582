/*
 * Checks GameUtils and GUIUtils against the fresh state that GameTest sets up. The tests cover an
 * encrypt-then-decrypt round trip, saved details coming back after a reset and reload, the
 * replacement of a stored identifier that is not usable, how level scores add up, and GUIUtils
 * percentage arithmetic on a 1000 by 1000 screen.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class GameUtilsTests : GameTest
{
    [Fact]
    public void StringCipherDecryptsWhatItEncrypted()
    {
        Assert.Equal("secret text", StringCipher.Decrypt(StringCipher.Encrypt("secret text")));
    }

    [Fact]
    public void SavedDetailsLoadBack()
    {
        // Level 4 gets 700 points and is marked completed. The checks after reloading expect this
        // to read back as IsLevelCompleted(3) true and IsLevelCompleted(2) false.
        GameUtils.CurrentLevel = 4;
        GameUtils.CurrentLevelScore = 0;
        GameUtils.AddToCurrentLevelScore(700);
        GameUtils.SetCurrentLevelCompleted();
        GameUtils.PlayerName = "Ann";
        GameUtils.PlayerEmail = "ann@example.org";
        GameUtils.PlayerId = 42;
        GameUtils.NumberOfBombs = 3;
        GameUtils.WeaponLevelEnabled = 2;
        GameUtils.SelectedWeapon = 2;
        GameUtils.SaveGameDetails();

        // Every saved field is overwritten with a different value and the engine is reset before
        // loading, so each assert below can pass only if its value came back from the prefs file.
        GameUtils.CurrentLevel = 1;
        GameUtils.NumberOfBombs = 0;
        GameUtils.WeaponLevelEnabled = 0;
        GameUtils.SelectedWeapon = 0;
        GameUtils.PlayerName = GameUtils.PlayerEmail = null;
        GameUtils.PlayerId = 0;
        Engine.Reset();
        GameUtils.LoadGameDetails();

        Assert.Equal(4, GameUtils.CurrentLevel);
        Assert.Equal(700, GameUtils.GetLevelScore(4));
        Assert.True(GameUtils.IsLevelCompleted(3));
        Assert.False(GameUtils.IsLevelCompleted(2));
        Assert.Equal("Ann", GameUtils.PlayerName);
        Assert.Equal("ann@example.org", GameUtils.PlayerEmail);
        Assert.Equal(42, GameUtils.PlayerId);
        Assert.Equal(3, GameUtils.NumberOfBombs);
        Assert.Equal(2, GameUtils.WeaponLevelEnabled);
        Assert.Equal(2, GameUtils.SelectedWeapon);
    }

    [Theory]
    [InlineData("not-a-guid")]
    [InlineData("00000000-0000-0000-0000-000000000000")]
    public void AStoredIdentifierThatIsNoGuidOrAllZeroIsReplaced(string stored)
    {
        // Each stored string must give an identifier other than Guid.Empty. A newly made Guid
        // stored afterwards must then come back unchanged, which shows that loading does not
        // replace a valid identifier.
        PlayerPrefs.SetString("UniqueIdentifier", stored);
        GameUtils.LoadGameDetails();
        Assert.NotEqual(Guid.Empty, GameUtils.UniqueIdentifier);

        Guid kept = Guid.NewGuid();
        PlayerPrefs.SetString("UniqueIdentifier", kept.ToString());
        GameUtils.LoadGameDetails();
        Assert.Equal(kept, GameUtils.UniqueIdentifier);
    }

    [Fact]
    public void TotalsCountEveryLevelOrAllButTheCurrentOne()
    {
        GameUtils.CurrentLevel = 1;
        // The score is zeroed before adding because AddToCurrentLevelScore adds to whatever the
        // current level already holds.
        GameUtils.CurrentLevelScore = 0;
        GameUtils.AddToCurrentLevelScore(1000);
        GameUtils.AddToCurrentLevelScore(500);
        GameUtils.CurrentLevel = 2;
        GameUtils.CurrentLevelScore = 0;
        GameUtils.AddToCurrentLevelScore(200);

        // Trace: level 1 gets 1000 + 500 = 1500 and level 2 gets 200. GetLevelScore() with no
        // argument gives the current level's 200. The total is 1500 + 200 = 1700, and without the
        // current level it is 1700 − 200 = 1500.
        Assert.Equal(1500, GameUtils.GetLevelScore(1));
        Assert.Equal(200, GameUtils.GetLevelScore());
        Assert.Equal(1700, GameUtils.GetTotalScore());
        Assert.Equal(1500, GameUtils.GetTotalScoreMinusCurrentLevel());
    }

    [Fact]
    public void GuiUtilsWorksInPercentsOfTheScreen()
    {
        // On 1000 by 1000, 33.3% of the width is 333 and 20% of the height is 200.
        // ScreenHeightMinPercent(20) gives 1000 − 200 = 800. On a 100 by 50 rect, 25% of the width
        // is 25 and 10% of the height is 5.
        Engine.SetScreen(1000, 1000);
        GUIUtils gui = new GUIUtils();
        Assert.Equal(333, gui.ScreenWidthPercent(33.3f));
        Assert.Equal(200, gui.ScreenHeightPercent(20));
        Assert.Equal(800, gui.ScreenHeightMinPercent(20));
        Assert.Equal(150f, gui.CalculateButtonYPoint(800, 10, 0));
        Assert.Equal(25, gui.RectWidthPercent(new Rect(0, 0, 100, 50), 25));
        Assert.Equal(5, gui.RectHeightPercent(new Rect(0, 0, 100, 50), 10));
    }
}
