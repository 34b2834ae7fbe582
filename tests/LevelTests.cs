/*
 * Drives the Main scene through the Engine helpers: each test seeds PlayerPrefs, loads the scene
 * through Play, and reaches the level controller through the game field that Play sets. Tests that
 * place their own objects call Quiet first, which zeroes hazardCount and destroys every tagged
 * object outside the kept tags, so nothing else spawns or gets in the way. Private coroutines and
 * methods are started through Call, and the assertions read back statics on GameUtils and
 * Controller_MainGame, PlayerPrefs, the drawn GUI texts and scene objects. Static state such as
 * livesCount and GameUtils flags outlives scene loads, so tests set what they depend on before
 * acting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Main scene: a level from its first wave to the next level, and the rules it rests on.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Set by each call to Play, so Quiet, the spawn coroutines and the field tweaks below only
    /// work after Play.
    /// </summary>
    Controller_MainGame game;

    void Play(int level, bool fullVersion = true)
    {
        // The prefs are written before LoadGameDetails reads them and before the scene loads, so
        // the level starts at the level asked for and in the free or full version.
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetString("FullVersion", fullVersion.ToString());
        GameUtils.LoadGameDetails();
        Load("Main");
        game = Script<Controller_MainGame>();
        // Right after load the player sits at x 11; tests that need it elsewhere move it again, as
        // QuietLevelWithThePlayerAtTheCentre does with the origin.
        GameObject.Find("Player").transform.position = new Vector3(11, 0, 0);
    }

    [Fact]
    public void ALevelRunsItsWavesTheMassiveAsteroidTheBossAndOpensTheNextLevel()
    {
        Play(1);
        // seen collects every object name met on any step; warning collects every text the
        // gameOverText label showed.
        HashSet<string> seen = new HashSet<string>(), warning = new HashSet<string>();
        float hazardSpeed = 0;
        GameObject boss = null;
        // Caps the run at 3600 steps and stops as soon as an object tagged Enemy_Boss exists, so
        // boss is null only if it never came.
        for (int i = 0; i < 60 * 60 && boss == null; i++)
        {
            Engine.Step();
            foreach (GameObject g in Engine.SceneObjects())
            {
                seen.Add(g.name);
                // Only moving asteroids update the speed, so the last moving one met decides the
                // value checked against -6.
                if (g.tag == "Asteroid" && g.GetComponent<Rigidbody>().velocity.z != 0)
                    hazardSpeed = g.GetComponent<Rigidbody>().velocity.z;
            }
            warning.Add(game.gameOverText.text);
            boss = GameObject.FindGameObjectWithTag("Enemy_Boss");
        }
        Assert.Equal(-6f, hazardSpeed);
        Assert.Contains("Powerup_Weapon(Clone)", seen);
        Assert.Contains("Asteroid_Massive_Parent(Clone)", seen);
        // xUnit's Subset passes when every text the label showed is one of these three, so no
        // other message appeared during the waves.
        Assert.Subset(warning, new HashSet<string> { "HERE", "COMES", "THE BOSS!" });

        // The boss found on the last step gets one more frame in the scene before BlowUp is called
        // on it.
        Engine.Step();
        boss.GetComponent<DestroyByContact_Boss>().BlowUp();
        // At 4.5 s after the boss dies the level is still 1; by 6 s it has been marked completed,
        // so the advance falls between the two.
        Wait(4.5f);
        Assert.Equal(1, GameUtils.CurrentLevel);
        Wait(1.5f);
        // IsLevelCompleted is passed the level minus one here: level 1 checks 0, as level 3 checks
        // 2 further down.
        Assert.True(GameUtils.IsLevelCompleted(0));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
        Assert.Contains("LEVEL 1 COMPLETED !", Texts());
        Click("nextLevelButton");
        Assert.Equal("Main", Engine.SceneName);
        // The new level's HUD starts its own score at zero.
        Assert.Contains("L2: 0", Texts());
    }

    /// <summary>The level's own spawning stops, so what a test places is all there is.</summary>
    void Quiet()
    {
        game.hazardCount = 0;
        // Objects left Untagged are kept along with the player, the controller, the camera and the
        // boundary.
        foreach (GameObject g in Engine.SceneObjects().Where(g => g.tag != "Untagged" && g.tag != "Player" && g.tag != "GameController" && g.tag != "MainCamera" && g.tag != "Boundary"))
            Object.Destroy(g);
        // Object.Destroy only takes effect at the end of the frame, so one step is needed before
        // the scene is actually empty.
        Engine.Step();
    }

    GameObject QuietLevelWithThePlayerAtTheCentre()
    {
        Play(1);
        Quiet();
        GameObject player = GameObject.Find("Player");
        player.transform.position = Vector3.zero;
        return player;
    }

    /// <summary>A copy of one of the scene's prefabs, placed and standing still.</summary>
    static GameObject Place(GameObject prefab, Vector3 at)
    {
        GameObject g = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
        // Wrapping the component in an array and filtering nulls disables the mover only on
        // prefabs that have one; others are placed unchanged.
        foreach (Done_Mover mover in new[] { g.GetComponent<Done_Mover>() }.Where(m => m != null))
            mover.enabled = false;
        return g;
    }

    [Fact]
    public void TheSquadronsFlyAlongTheirCurves()
    {
        Play(2);
        Quiet();
        foreach (string squadron in new[] { "SpawnLeftSquadron", "SpawnRightSquadron", "SpawnMiddleSquadron" })
            game.StartCoroutine((IEnumerator)Call(game, squadron));
        // Each squadron is checked 2.5 s into its flight against where its curve should have
        // brought it, within 0.3 units.
        Wait(0.5f + 2f);
        Assert.InRange(Vector3.Distance(new Vector3(8.5f, 0, 9), GameObject.Find("LeftSquadron(Clone)").transform.position), 0, 0.3f);
        Assert.InRange(Vector3.Distance(new Vector3(-10.5f, 0, 9), GameObject.Find("RightSquadron(Clone)").transform.position), 0, 0.3f);
        Assert.InRange(Vector3.Distance(new Vector3(-1, 0, 10), GameObject.Find("MiddleSquadron(Clone)").transform.position), 0, 0.3f);
        // The outer ships of the side squadrons have left the view, and with it the boundary.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy_Ship").Length);
    }

    [Fact]
    public void StartNextLevelAdvancesOrEndsTheGameOrStopsTheFreeVersion()
    {
        Play(1);
        // Calling the private method directly skips the boss; the saved level moves on at once,
        // while the completion text needs one frame to draw.
        Call(game, "StartNextLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
        Engine.Step();
        Assert.Contains("LEVEL 1 COMPLETED !", Texts());

        // Leaving the level by either end, the player keeps no lost life.
        Play(3, false);
        // livesCount is static and survives scene loads, so it is lowered here to show that
        // leaving resets it to 3.
        Controller_MainGame.livesCount = 1;
        Call(game, "StartNextLevel");
        Engine.Step();
        Assert.Contains("Level 2 Completed!", Texts());
        Assert.Contains(Texts(), t => t.StartsWith("To continue playing the game, purchase the Levels pack"));
        // The free-version prompt freezes time until the player leaves.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameUtils.IsLevelCompleted(2));
        Click("homeButton");
        Assert.Equal("Splash", Engine.SceneName);
        // Even though the free version stops here, the saved level still moves on to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel", 0));
        Assert.Equal(3, Controller_MainGame.livesCount);

        // Finishing the last level leads to the Completed scene instead of a next level.
        Play(9);
        Controller_MainGame.livesCount = 1;
        Call(game, "StartNextLevel");
        Engine.Step();
        Assert.Equal("Completed", Engine.SceneName);
        Assert.True(GameUtils.GameCompleted);
        Assert.Equal(3, Controller_MainGame.livesCount);
    }

    [Fact]
    public void TheHudShowsScoresAndLivesAndPausesUntilPlay()
    {
        // A saved level 1 score of 700 feeds the total; the 500 earned in level 2 shows only as
        // the level score, so the total reads 700, not 1200.
        PlayerPrefs.SetInt("Level1Score", 700);
        Play(2);
        Controller_MainGame.livesCount = 2;
        game.AddToScore(500);
        Engine.Step();
        Assert.Contains("L2: 500", Texts());
        Assert.Contains("Tot: 700", Texts());
        // Two lives are shown by the image named for that count.
        Assert.True(Drew("playerLivesImage_2"));

        GameObject rock = (GameObject)Object.Instantiate(game.hazardObjects[0], new Vector3(0, 0, 10), Quaternion.identity);
        Click("pauseButton");
        // While paused, neither game time nor the rock's z changes over a second of waiting.
        float now = Time.time, z = rock.transform.position.z;
        Wait(1f);
        Assert.Equal(now, Time.time);
        Assert.Equal(z, rock.transform.position.z);
        Assert.False(game.GetComponent<AudioSource>().isPlaying);
        Click("playButton");
        Wait(0.5f);
        Assert.True(Time.time > now);
        Assert.True(game.GetComponent<AudioSource>().isPlaying);
        float speed = rock.GetComponent<Done_Mover>().speed;
        // Half a second of travel at the mover's speed: with speed -6, as hazards moved in the
        // first test, the window is -3.3 to -2.7.
        Assert.InRange(rock.transform.position.z - z, 0.55f * speed, 0.45f * speed);

        // The back button leaves for the Levels screen, and the next level starts with all lives.
        Engine.Key(KeyCode.Escape);
        // The key is read on a later frame, so a short wait comes before checking the scene.
        Wait(0.05f);
        Assert.Equal("Levels", Engine.SceneName);
        Assert.Equal(3, Controller_MainGame.livesCount);
    }

    [Fact]
    public void WhatLeavesTheViewIsRemovedButThePlayer()
    {
        GameObject player = QuietLevelWithThePlayerAtTheCentre();
        Engine.Step();
        // The player is placed far outside the view to show that it, unlike the ships, is not
        // removed.
        player.transform.position = new Vector3(0, 0, -20);
        game.StartCoroutine((IEnumerator)Call(game, "SpawnMiddleSquadron"));
        Object.Instantiate(game.enemyShips[1], Vector3.zero, Quaternion.identity);
        Wait(3f);
        Assert.Equal(4, Tagged("Enemy_Ship").Length);
        Wait(8f);
        // After 11 s in all every ship, from the squadron and the one placed at the origin, has
        // flown out and been removed.
        Assert.Empty(Tagged("Enemy_Ship"));
        // Unity's bool conversion of an Object is false once it has been destroyed, so this proves
        // the player still exists.
        Assert.True(player);
    }

    [Fact]
    public void LazyLoadShowsItsObjectAfterTheDelayUnlessDisabledBefore()
    {
        Play(1);
        LazyLoad lazy = Script<LazyLoad>();
        // The lazily shown object starts hidden and is active by 0.4 s.
        Assert.False(lazy.GO.activeSelf);
        Wait(0.4f);
        Assert.True(lazy.GO.activeSelf);

        // Turning the component off and on restarts the delay; turning it off again at 0.1 s means
        // the object never appears, even 0.5 s later.
        lazy.gameObject.SetActive(false);
        lazy.gameObject.SetActive(true);
        Wait(0.1f);
        lazy.gameObject.SetActive(false);
        Wait(0.5f);
        Assert.False(lazy.GO.activeSelf);
    }

    [Fact]
    public void TheBombsButtonDropsABombOrOpensTheStore()
    {
        Play(1);
        Quiet();
        // With one bomb the enabled button is drawn; dropping it leaves zero, and then the
        // disabled button is the one that opens the store.
        GameUtils.NumberOfBombs = 1;
        Click("bombsButtonEnabled");
        Assert.Equal(0, GameUtils.NumberOfBombs);
        Assert.NotNull(GameObject.Find("Bomb(Clone)"));
        Click("bombsButtonDisabled");
        Assert.True(PurchasesWindow.Instance.ShowPurchasesWindow);
    }

    [Fact]
    public void TheWeaponsWindowSelectsUnlockedWeaponsAndSendsLockedOnesToTheStore()
    {
        Play(1);
        // With three weapon levels unlocked, the control at index 1 selects weapon 2 and closes
        // the window.
        GameUtils.WeaponLevelEnabled = 3;
        Click("weaponsButton");
        Assert.Equal(0f, Time.timeScale);
        Click("weaponSelectionButtonStyle", 1);
        Assert.Equal(2, GameUtils.SelectedWeapon);
        Assert.False(Drew("weaponSelectionButtonStyle"));
        Click("weaponsButton");
        // The control at index 4 lies past the unlocked levels, so the selection stays 2 and the
        // store opens instead.
        Click("weaponSelectionButtonStyle", 4);
        Assert.Equal(2, GameUtils.SelectedWeapon);
        Assert.True(PurchasesWindow.Instance.ShowPurchasesWindow);
        Click("purchasesBackButton");
        // After the store closes, the control at index 6 closes the weapons window and time runs
        // again.
        Click("weaponSelectionButtonStyle", 6);
        Assert.False(Drew("weaponSelectionButtonStyle"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ATouchDragMovesAndTiltsTheShipInsideItsBoundaryAndFires()
    {
        GameObject player = QuietLevelWithThePlayerAtTheCentre();
        GameUtils.SelectedWeapon = (int)GameUtils.Weapons.normal;
        // A rightward drag large enough to push the ship into the boundary; the normal weapon
        // fires while the touch lasts.
        Engine.Touch(3000, 0, 0.5f);
        for (int i = 0; i < 20; i++)
            Engine.Step();
        Assert.NotEqual(0f, player.transform.rotation.eulerAngles.z);
        Assert.NotEmpty(Tagged("Bolt"));
        // Clamped to xMax 6 each fixed step, then moved by one step's velocity.
        Assert.InRange(player.transform.position.x, 6f, 6f + 3000f / 28 * 0.5f * 0.02f);
        // Once the finger lifts, the ship stays there, level.
        Wait(1f);
        Assert.InRange(player.transform.position.x, 6f, 6f + 3000f / 28 * 0.5f * 0.02f);
        Assert.Equal(Quaternion.identity, player.transform.rotation);
    }

    [Fact]
    public void TheShipStopsSoonAfterTheFingerLiftsAndAPushKnocksItBackAShortWay()
    {
        GameObject player = QuietLevelWithThePlayerAtTheCentre();
        Engine.Touch(300, 150, 1f);
        Wait(1.3f);
        // By 1.3 s, 0.3 s after the finger lifted, the ship has stopped: it moves less than 0.01
        // over the next second.
        Vector3 stopped = player.transform.position;
        Wait(1f);
        Assert.InRange(Vector3.Distance(stopped, player.transform.position), 0f, 0.01f);
        Assert.InRange(stopped.x, 1f, 6f);
        Assert.InRange(stopped.z, 0.5f, 8f);

        // The first special object, placed 2 units ahead of the ship, pushes it back between 0.3
        // and 2 units along z.
        Place(game.specialObjects[0], stopped + new Vector3(0, 0, 2));
        Wait(1f);
        Assert.InRange(stopped.z - player.transform.position.z, 0.3f, 2f);
        // The ship still answers touch after the push, moving more than a unit to the left.
        Engine.Touch(-300, 0, 1f);
        Wait(1.3f);
        Assert.True(player.transform.position.x < stopped.x - 1f);
    }

    [Fact]
    public void TheWeaponPowerupHeadsForWhereThePlayerWasWhenItSpawned()
    {
        Play(1);
        Quiet();
        // The spawn point is set straight ahead at z 16 and the player at x -5, so the powerup's
        // course has to bend toward the player's side.
        GameUtils.WeaponLevelEnabled = 0;
        game.spawnValues = new Vector3(0, 0, 16);
        Vector3 player = new Vector3(-5, 0, 0);
        GameObject.Find("Player").transform.position = player;
        game.StartCoroutine((IEnumerator)Call(game, "SpawnPowerUp", 0, Vector3.zero, Quaternion.identity));
        GameObject powerup = GameObject.FindGameObjectWithTag("Powerup_Weapon");
        Vector3 spawn = powerup.transform.position;
        Wait(2f);
        // Compares unit directions, so the powerup has kept heading for the player's spawn-time
        // position to within 0.02 even if the player moved.
        Assert.InRange(Vector3.Distance((powerup.transform.position - spawn).normalized, (player - spawn).normalized), 0f, 0.02f);
    }

    [Theory]
    [InlineData(GameUtils.Weapons.boomerang, "Boomerang(Clone)")]
    [InlineData(GameUtils.Weapons.normal, "Bolt(Clone)")]
    [InlineData(GameUtils.Weapons.large, "Projectile_Large(Clone)")]
    [InlineData(GameUtils.Weapons.piercing, "Projectile_Piercing(Clone)")]
    [InlineData(GameUtils.Weapons.heatseeker, "Projectile_Heatseeker(Clone)")]
    [InlineData(GameUtils.Weapons.target_seeker, "Projectile_TargetSeeker(Clone)")]
    [InlineData(GameUtils.Weapons.iSeek, "Projectile_iSeek(Clone)")]
    public void EachWeaponFiresItsShotAndItsHitsScore(GameUtils.Weapons weapon, string shot)
    {
        QuietLevelWithThePlayerAtTheCentre();
        GameObject enemy = Place(game.enemyShips[0], new Vector3(0, 0, 8));
        // The enemy's own weapon is turned off so it cannot hit the player during the check.
        enemy.GetComponent<Done_WeaponController>().enabled = false;
        GameUtils.SelectedWeapon = (int)weapon;
        GameUtils.CurrentLevelScore = 0;
        Engine.Touch(0, 0, 0.2f);
        // The shot appears only after two frames of touch.
        Engine.Step();
        Engine.Step();
        Assert.NotNull(GameObject.Find(shot));
        Wait(1.5f);
        Assert.Null(GameObject.Find("Enemy_Ship_1(Clone)"));
        // Weapons up to normal in the enum order score a flat 20 per kill; every other weapon
        // scores EnemyScoreValue.
        Assert.Equal(weapon <= GameUtils.Weapons.normal ? 20 : GameUtils.EnemyScoreValue, GameUtils.CurrentLevelScore);
    }

    [Fact]
    public void FindTargetTakesTheNearestAheadWithinRange()
    {
        Controller_Player player = QuietLevelWithThePlayerAtTheCentre().GetComponent<Controller_Player>();
        Place(game.hazardObjects[0], new Vector3(0, 0, -2));
        // An asteroid at z -2 is behind the player, so no target is found.
        Assert.Null(Call(player, "FindTarget"));
        GameObject far = Place(game.hazardObjects[0], new Vector3(0, 0, 12));
        GameObject near = Place(game.hazardObjects[0], new Vector3(1, 0, 5));
        Object.Destroy(GameObject.FindGameObjectsWithTag("Asteroid")[0]);
        Engine.Step();
        // Of the asteroids ahead, the one at (1, 0, 5) is closer than the one at z 12 and is
        // returned.
        Assert.Same(near, Call(player, "FindTarget"));
        Object.Destroy(near);
        Object.Destroy(far);
        Place(game.hazardObjects[0], new Vector3(8, 0, 5));
        Engine.Step();
        // An asteroid 8 units to the side at z 5 is not taken.
        Assert.Null(Call(player, "FindTarget"));
        Place(game.hazardObjects[0], new Vector3(0, 0, 21));
        Engine.Step();
        // One straight ahead at z 21 is too far to be taken.
        Assert.Null(Call(player, "FindTarget"));
    }

    [Fact]
    public void ADroppedBombSpinsFallsAndStrikesWhatIsInItsRadius()
    {
        QuietLevelWithThePlayerAtTheCentre();
        // Setting the flag is enough for the player to drop a bomb; it exists after two frames.
        GameUtils.DropTheBomb = true;
        Engine.Step();
        Engine.Step();
        GameObject bomb = GameObject.Find("Bomb(Clone)");
        Quaternion before = bomb.transform.rotation;
        Wait(1f);
        Assert.NotEqual(before.eulerAngles.z, bomb.transform.rotation.eulerAngles.z);
        Wait(1.5f);
        Assert.True(bomb.transform.position.y < 0);
        // It strikes near z 14, y -8.
        GameObject nearShip = Place(game.enemyShips[0], new Vector3(0, 0, 10));
        GameObject farShip = Place(game.enemyShips[0], new Vector3(0, 0, -6));
        GameObject asteroid = Place(game.hazardObjects[1], new Vector3(3, 0, 14));
        GameObject massive = Place(game.specialObjects[0], new Vector3(-3, 0, 14));
        GameObject boss = Place(game.bosses[0], new Vector3(0, 0, 18));
        boss.GetComponent<Done_Mover_Boss>().enabled = false;
        Wait(1.5f);
        Assert.False(nearShip);
        Assert.False(asteroid);
        Assert.True(farShip);
        // The massive asteroid and the boss survive the strike and are checked by their remaining
        // lives.
        Assert.Equal(15, massive.transform.Find("Asteroid_Massive").GetComponent<DestroyByContact_Asteroid_Massive>().livesValue);
        Assert.Equal(16f, boss.GetComponent<DestroyByContact_Boss>().livesValue);
        Assert.False(bomb);
        // The explosion sound plays through the temporary object Unity creates for one-shot clips.
        Assert.True(GameObject.Find("One shot audio").GetComponent<AudioSource>().isPlaying);
    }
}
