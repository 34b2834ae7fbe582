/*
 * Plays the Main scene and places prefabs by hand to check what happens on contact: damage,
 * splitting, pickups, lives and game over, enemy and boss weapons, and which hazards and power-ups
 * each level uses. Play chooses the level through PlayerPrefs before loading, then sets the
 * scene's hazardCount to 0. Tests advance time with Wait or single steps. They read results
 * through tags, clone names, drawn text and private fields, and they call private methods and
 * coroutines by name.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What happens when things meet in the Main scene, the movers and enemy weapons, and the rules under them.</summary>
public class HitTests : GameTest
{
    Controller_MainGame game;
    GameObject player;

    void Play(int level = 1)
    {
        // The level goes through PlayerPrefs and LoadGameDetails, so the scene loads already on
        // it.
        PlayerPrefs.SetInt("CurrentLevel", level);
        GameUtils.LoadGameDetails();
        Load("Main");
        game = Script<Controller_MainGame>();
        game.hazardCount = 0;
        player = GameObject.Find("Player");
        Engine.Step();
    }

    static GameObject Place(GameObject prefab, Vector3 at)
    {
        // Instantiate names each copy after its prefab with "(Clone)" added, which is how the
        // tests later find shots, effects and pickups by name.
        return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
    }

    [Fact]
    public void ABoltDestroysAnEnemyAndALargeAsteroidSplitsInThree()
    {
        Play();
        GameUtils.CurrentLevelScore = 0;
        Place(game.enemyShips[0], new Vector3(-3, 0, 6));
        Place(game.hazardObjects[3], new Vector3(3, 0, 6));
        Place(player.GetComponent<Controller_Player>().weapons[0], new Vector3(-3, 0, 2));
        Place(player.GetComponent<Controller_Player>().weapons[0], new Vector3(3, 0, 2));
        // Each bolt starts 4 units below its target and gets 0.3 seconds to reach it. Together the
        // two kills must add 40 points, and the large asteroid must leave three "Asteroid" pieces.
        Wait(0.3f);
        Assert.Empty(Tagged("Enemy_Ship"));
        Assert.Empty(Tagged("Asteroid_Large"));
        Assert.Equal(3, Tagged("Asteroid").Length);
        Assert.Equal(40, GameUtils.CurrentLevelScore);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        // The explosion must still be there after 0.3 seconds and gone one second later.
        Wait(1f);
        Assert.Null(GameObject.Find("explosion(Clone)"));
    }

    [Fact]
    public void TheMassiveAsteroidLosesLivesThenSplitsInTenAndLeavesABomb()
    {
        Play();
        GameObject parent = Place(game.specialObjects[0], new Vector3(0, 0, 10));
        Engine.Step();
        DestroyByContact_Asteroid_Massive rock = parent.transform.Find("Asteroid_Massive").GetComponent<DestroyByContact_Asteroid_Massive>();
        // 18 damage leaves the bar at 0.2, which fits 20 lives: (20 − 18) / 20 = 0.2. Two more use
        // up all 20 and split the rock.
        rock.TakeDamage(18);
        Assert.Equal(0.2f, rock.healthBar.value, 3);
        rock.TakeDamage(2);
        Assert.Equal(10, Tagged("Asteroid").Length);
        Assert.Single(Tagged("Powerup_Bomb"));
        // The parent goes only after a further step. Assert.False relies on UnityEngine.Object
        // converting to false once the object is destroyed.
        Engine.Step();
        Assert.False(parent);
    }

    [Fact]
    public void ABossLosesLivesAndItsEndEndsTheBossStep()
    {
        Play();
        GameObject boss = Place(game.bosses[0], new Vector3(0, 0, 12));
        Engine.Step();
        DestroyByContact_Boss contact = boss.GetComponent<DestroyByContact_Boss>();
        Place(player.GetComponent<Controller_Player>().weapons[0], new Vector3(0, 0, 11));
        Wait(0.1f);
        // One bolt takes 1 of the boss's 20 lives: 19 remain and the bar shows 19 / 20 = 0.95. The
        // other 19 must end the boss step by clearing bossAlive.
        Assert.Equal(19f, contact.livesValue);
        Assert.Equal(0.95f, contact.healthBar.value, 3);
        Assert.True(Field<bool>(game, "bossAlive"));
        contact.TakeDamage(19);
        Assert.False(Field<bool>(game, "bossAlive"));
    }

    [Fact]
    public void PickupsRaiseTheWeaponAndAddABomb()
    {
        Play();
        GameUtils.WeaponLevelEnabled = 2;
        GameUtils.NumberOfBombs = 0;
        Place(game.powerups[0], player.transform.position + new Vector3(0, 0, -1));
        Place(game.powerups[2], player.transform.position + new Vector3(0, 0, 1));
        Wait(0.5f);
        // Weapon level 2 plus one weapon pickup gives 3, and the selected weapon follows it. The
        // bomb pickup takes the count from 0 to 1.
        Assert.Equal(3, GameUtils.WeaponLevelEnabled);
        Assert.Equal(3, GameUtils.SelectedWeapon);
        Assert.Equal(1, GameUtils.NumberOfBombs);
        Assert.Empty(Tagged("Powerup_Weapon"));
        // Each pickup's sound plays on after the pickup is gone.
        Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "One shot audio" && g.GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void TheFirstLifeTakesFiveHitsAndTheOthersThree()
    {
        Play();
        // Trace: four hits still leave 3 lives and the fifth takes one, leaving 2. After that,
        // three hits take the next one, leaving 1.
        for (int i = 0; i < 4; i++)
            game.TakeAHit();
        Assert.Equal(3, game.GetPlayerLives());
        game.TakeAHit();
        Assert.Equal(2, game.GetPlayerLives());
        for (int i = 0; i < 3; i++)
            game.TakeAHit();
        Assert.Equal(1, game.GetPlayerLives());
    }

    [Fact]
    public void WhatTouchesThePlayerCostsAHitUntilNoLivesAreLeftThenTheGameIsOver()
    {
        Play();
        Place(game.enemyShips[0], player.transform.position + new Vector3(0, 0, 1.5f));
        Place(game.hazardObjects[0], player.transform.position + new Vector3(0, 0, 3f));
        Wait(0.6f);
        Assert.Equal(3, Field<int>(game, "playerDamageCounter"));
        // The enemy ship that touched the player must itself be gone.
        Assert.Empty(Tagged("Enemy_Ship"));

        // With livesCount at 0, the next hit must end the game. The test then checks the Game Over
        // text and both buttons, and that restart reloads Main with 3 lives and a new Player.
        Controller_MainGame.livesCount = 0;
        Place(game.hazardObjects[1], player.transform.position + new Vector3(0, 0, 1.5f));
        Wait(0.3f);
        Assert.False(player);
        Assert.Contains("Game Over!", Texts());
        Assert.True(Drew("levelsButton") && Drew("restartButton"));
        Click("restartButton");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal(3, Controller_MainGame.livesCount);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void TheHomingMissileFollowsThePlayerAndGoesWhenThePlayerIs()
    {
        Play();
        // The player is moved to x 4 and the missile starts at x −4 turned 180° about y. Being
        // past x −3.5 after one second shows that it steered toward the player. Once the player is
        // destroyed, the missile must be gone within 0.1 seconds.
        player.transform.position = new Vector3(4, 0, 0);
        GameObject missile = Place(game.enemyShips[2].GetComponent<Done_WeaponController>().shot, new Vector3(-4, 0, 8));
        missile.transform.rotation = Quaternion.Euler(0, 180, 0);
        Wait(1f);
        Assert.True(missile.transform.position.x > -3.5f);
        Object.Destroy(player);
        Wait(0.1f);
        Assert.False(missile);
    }

    [Fact]
    public void Boss3sBigShotFliesAtThePlayerAndBurstsIntoTwelve()
    {
        Play();
        Place(game.bosses[2], new Vector3(0, 0, 14));
        Wait(1.1f);
        GameObject shot = GameObject.Find("Enemy_Big_Shot(Clone)");
        // The big shot must move more than 1 unit toward smaller z in 0.5 seconds. One second
        // later, twelve small shots must exist.
        float z = shot.transform.position.z;
        Wait(0.5f);
        Assert.True(shot.transform.position.z < z - 1f);
        Wait(1f);
        Assert.Equal(12, GameObject.FindGameObjectsWithTag("Enemy_Bolt").Count(g => g.name == "Enemy_Small_Shot(Clone)"));
    }

    [Fact]
    public void BossesPatrolAndTheirWeaponsFireAtTheirRates()
    {
        Play();
        // x 30 keeps the player away from both bosses' fire while the shots are counted.
        player.transform.position = new Vector3(30, 0, 0);
        GameObject boss1 = Place(game.bosses[0], new Vector3(-4, 0, 16));
        GameObject boss2 = Place(game.bosses[1], new Vector3(4, 0, 20));
        Wait(1.05f);
        int shots = Tagged("Enemy_Bolt").Length;
        // Boss 1 fires three shots or two missiles; boss 2 two shots and its laser.
        Assert.InRange(shots, 5, 6);
        // Boss 1 fires from its own guns around x -4, not from the prefab's around 0.
        Assert.Contains(Tagged("Enemy_Bolt"), g => g.transform.position.x < -2.5f);
        Assert.Single(Engine.SceneObjects(), g => g.name == "Laser(Clone)");
        // After six more seconds, boss 1 must be moving toward larger z and boss 2 must still be
        // between z 8 and 16.1.
        Wait(6f);
        Assert.True(boss1.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.InRange(boss2.transform.position.z, 8f, 16.1f);
    }

    [Fact]
    public void TheBossLaserHitsThePlayer()
    {
        Play();
        // With no lives left, one laser hit is enough to show Game Over. Fire is reached by
        // reflection because it is not public.
        Controller_MainGame.livesCount = 0;
        GameObject laser = Place(game.bosses[1].GetComponent<WeaponController_Boss_2>().laser, player.transform.position + new Vector3(0, 0, 4));
        GameObject boss = Place(game.bosses[1], new Vector3(0, 0, 14));
        Engine.Step();
        Call(boss.GetComponent<WeaponController_Boss_2>(), "Fire");
        Wait(1f);
        Assert.Contains("Game Over!", Texts());
    }

    [Theory]
    [InlineData(ShieldEffectScript.PhysOptions.AbsorbProjectile, false)]
    [InlineData(ShieldEffectScript.PhysOptions.ReflectProjectile, true)]
    public void TheShieldShowsItsHitAndAbsorbsOrKeepsTheShot(ShieldEffectScript.PhysOptions option, bool kept)
    {
        Play();
        GameObject boss = Place(game.bosses[2], new Vector3(0, 0, 12));
        ShieldEffectScript shield = boss.transform.Find("Shield").GetComponent<ShieldEffectScript>();
        shield.PhysOption = option;
        GameObject shot = Place(player.GetComponent<Controller_Player>().weapons[1], new Vector3(0, 0, 6));
        shot.GetComponent<EffectSettings>().Target = boss;
        // The loop steps at most 30 times and stops as soon as the hit effect exists. The effect
        // must be parented to the shield, and the shot must survive only under ReflectProjectile.
        for (int i = 0; i < 30 && !GameObject.Find("GenericEffect_Sphere(Clone)"); i++)
            Engine.Step();
        GameObject effect = GameObject.Find("GenericEffect_Sphere(Clone)");
        Assert.Same(shield.transform, effect.transform.parent);
        Assert.Equal(kept, (bool)shot);
        Wait(1f);
        Assert.Null(GameObject.Find("Effect"));
    }

    [Fact]
    public void ASwipePrintsItsDirection()
    {
        Play();
        string printed = Printed(() =>
        {
            // The first touch moves only in the second coordinate, and the second touch only
            // negatively in the first. The loop steps until both have been handled, and the output
            // must name UP and then LEFT.
            Engine.Touch(0, 200, 0.3f);
            Engine.Touch(-200, 0, 0.3f);
            while (Engine.TouchPending)
                Engine.Step();
        });
        Assert.Contains("UP Swipe", printed);
        Assert.Contains("LEFT Swipe", printed);
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(1, 1, false)]
    [InlineData(2, 1, false)]
    [InlineData(3, 1, true)]
    [InlineData(5, 2, true)]
    [InlineData(8, 5, true)]
    [InlineData(9, 6, false)]
    public void ThePowerUpComesOnlyOnItsLevelsAtTheMatchingWeaponLevel(int level, int weaponLevel, bool spawns)
    {
        Play(level);
        GameUtils.WeaponLevelEnabled = weaponLevel;
        // The check runs straight after StartCoroutine with no step, so the power-up must spawn
        // before the coroutine's first yield. From the table, it spawns at levels 1, 3, 5 and 8
        // with weapon levels 0, 1, 2 and 5. It does not spawn at level 1 or 2 with weapon level 1,
        // or at level 9 with weapon level 6.
        game.StartCoroutine((IEnumerator)Call(game, "SpawnPowerUp", 0, Vector3.zero, Quaternion.identity));
        Assert.Equal(spawns, GameObject.Find("Powerup_Weapon(Clone)") != null);
    }

    [Fact]
    public void EachLevelDrawsItsHazardsFromItsOwnPool()
    {
        Play();
        string[][] pools =
        {
            new[] { "Enemy_Ship_1" }, new[] { "Enemy_Ship_1", "Enemy_Ship_2" }, new[] { "Enemy_Ship_2", "Enemy_Ship_3" },
            new[] { "Enemy_Ship_3", "Enemy_Ship_4" }, new[] { "Enemy_Ship_2", "Enemy_Ship_1", "Enemy_Ship_4" },
            new[] { "Enemy_Ship_2", "Enemy_Ship_3", "Enemy_Ship_1" }
        };
        string[] allShips = { "Enemy_Ship_1", "Enemy_Ship_2", "Enemy_Ship_3", "Enemy_Ship_4" };
        for (int level = 0; level <= 10; level++)
        {
            GameUtils.CurrentLevel = level;
            // Levels 1 to 6 each have their own ship list and levels 7 to 9 use all four ships.
            // Levels 0 and 10 fall back to level 1's list.
            string[] ships = level >= 1 && level <= 6 ? pools[level - 1] : level >= 7 && level <= 9 ? allShips : pools[0];
            string[] pool = ((ArrayList)Call(game, "GetHazardArray")).Cast<GameObject>().Select(g => g.name).ToArray();
            // Assert.Equal on arrays is order-sensitive. Every pool must therefore start with the
            // three asteroids and the large one, followed by the ships in exactly the listed
            // order.
            Assert.Equal(new[] { "Asteroid_1", "Asteroid_2", "Asteroid_3", "Asteroid_Large" }.Concat(ships), pool);
        }
    }
}
