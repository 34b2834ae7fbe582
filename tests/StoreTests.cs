/*
 * Opens the purchases window from Splash and clicks its Buy buttons; each purchase counts only
 * once CompletePurchase is called for its id after its Buy click, until then each is logged as
 * failed. A completed purchase is saved to PlayerPrefs and read back on the next start, and the
 * Levels screen locks levels from the third on in the free version.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The purchases window on the billing stand-in, which answers every purchase unpaid.</summary>
public class StoreTests : GameTest
{
    void OpenStore()
    {
        Load("Splash");
        Click("buttonStore");
    }

    [Fact]
    public void EachItemIsOfferedAndEveryPurchaseIsAnsweredUnpaid()
    {
        // Starting from an empty history makes every entry checked below come from this test.
        GameUtils.PurchaseHistory = string.Empty;
        OpenStore();
        Assert.Equal(3, Texts().Count(t => t == "Buy $0.99"));
        foreach (int item in new[] { 0, 1, 2 })
            Click("Buy $0.99", item);
        // Failed purchases leave all three Buy buttons in place.
        Assert.Equal(3, Texts().Count(t => t == "Buy $0.99"));
        // The full version and all six weapon levels are not both granted.
        Assert.False(GameUtils.fullVersion && GameUtils.WeaponLevelEnabled == 6);
        Assert.Equal(0, GameUtils.NumberOfBombs);
        Assert.Contains("BILLER IS READY...", GameUtils.PurchaseHistory);
        Assert.Contains("] Buy Levels...", GameUtils.PurchaseHistory);
        Assert.Contains("] Buy Weapons Pack...", GameUtils.PurchaseHistory);
        // The history logs a failure for each pack id.
        foreach (string id in new[] { GameUtils.LevelsPackId, GameUtils.WeaponsPackId, GameUtils.BombsPackId })
            Assert.Contains("] Purchase failed: " + id, GameUtils.PurchaseHistory);

        Click("historyButtonStyle");
        Assert.Contains(Texts(), t => t.StartsWith("Purchase History: ") && t.Contains("Purchase failed"));
        Click("historyCloseStyle");
        Assert.DoesNotContain(Texts(), t => t.StartsWith("Purchase History: "));
        Click("purchasesBackButton");
        Assert.False(PurchasesWindow.Instance.ShowPurchasesWindow);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ACompletedPurchaseCountsOnlyAfterTheBuyButtonAndIsSaved()
    {
        PlayerPrefs.SetString("FullVersion", "False");
        GameUtils.LoadGameDetails();
        OpenStore();
        foreach (int item in new[] { 0, 1, 2 })
            Click("Buy $0.99", item);
        Unibiller.CompletePurchase(GameUtils.LevelsPackId);
        Unibiller.CompletePurchase(GameUtils.WeaponsPackId);
        Unibiller.CompletePurchase(GameUtils.BombsPackId);
        Assert.Equal("True", PlayerPrefs.GetString("FullVersion", null));
        Assert.Equal(6, PlayerPrefs.GetInt("WeaponLevel", 0));
        Assert.Equal(5, PlayerPrefs.GetInt("NumberOfBombs", 0));

        // A second completion with no Buy click before it does not add bombs again; the count
        // stays 5.
        Unibiller.CompletePurchase(GameUtils.BombsPackId);
        Assert.Equal(5, GameUtils.NumberOfBombs);
        Engine.Step();
        Assert.Equal(1, Texts().Count(t => t == "Buy $0.99"));
        // The two owned packs are drawn as selected toggles and one Buy button remains.
        Assert.Equal(2, Engine.Drawn.Count(c => c.Style == "toggleStyleSelected"));
    }

    [Fact]
    public void AnOwnedPackIsReadBackOnTheNextStart()
    {
        PlayerPrefs.SetString("FullVersion", "False");
        GameUtils.LoadGameDetails();
        OpenStore();
        Click("Buy $0.99", 1);
        Unibiller.CompletePurchase(GameUtils.WeaponsPackId);
        Click("Buy $0.99", 0);
        Unibiller.CompletePurchase(GameUtils.LevelsPackId);
        // Clearing the flags and saving them shows that they come back from the owned purchases,
        // not from the saved prefs.
        GameUtils.fullVersion = false;
        GameUtils.WeaponLevelEnabled = 0;
        GameUtils.SaveGameDetails();

        OpenStore();
        Assert.True(GameUtils.fullVersion);
        Assert.Equal(6, GameUtils.WeaponLevelEnabled);
    }

    [Fact]
    public void TheFreeVersionLocksLevelsFromTheThirdAndPlaysFromTheFirst()
    {
        PlayerPrefs.SetString("FullVersion", "False");
        PlayerPrefs.SetInt("CurrentLevel", 5);
        GameUtils.LoadGameDetails();
        Load("Levels");
        string[] styles = Engine.Drawn.Where(c => c.Kind == "Button" && c.Text.Contains(" - ")).Select(c => c.Style).ToArray();
        // Only the first two levels are unlocked; the other seven draw a padlock.
        Assert.Equal(new[] { "unlocked", "unlocked" }.Concat(Enumerable.Repeat("padlock", 7)), styles);
        Assert.Equal(7, Engine.Drawn.Count(c => c.Texture == "IconPadlock"));
        Click(" TITAN - 0");
        Assert.True(PurchasesWindow.Instance.ShowPurchasesWindow);
        Click("purchasesBackButton");

        Load("Splash");
        Click("buttonPlay");
        Assert.Equal("Main", Engine.SceneName);
        // Play in the free version starts level 1 even though level 5 is saved.
        Assert.Equal(1, GameUtils.CurrentLevel);
    }
}
