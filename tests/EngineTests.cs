using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The engine's rules, each through a script of the game that rests on it.</summary>
public class EngineTests : GameTest
{
    static GameObject Make(string name, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        return g;
    }

    static Collider Box(GameObject g, Vector3 size)
    {
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = true;
        return c;
    }

    [Fact]
    public void IntroAsksForSplashAfterOneSecondAndNotBefore()
    {
        Load("Intro");
        Wait(0.9f);
        Assert.Equal("Intro", Engine.SceneName);
        Wait(0.2f);
        Assert.Equal("Splash", Engine.SceneName);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void DestroyByTimeRemovesItsObjectAfterItsLifetime()
    {
        Scene(() => Make("Smoke").AddComponent<Done_DestroyByTime>().lifetime = 0.5f);
        Wait(0.4f);
        Assert.NotNull(GameObject.Find("Smoke"));
        Wait(0.2f);
        Assert.Null(GameObject.Find("Smoke"));
    }

    [Fact]
    public void AMoverMovesAtItsSpeedAndStandsStillWhileTimeIsStopped()
    {
        Scene(() =>
        {
            GameObject rock = Make("Rock");
            rock.AddComponent<Rigidbody>();
            rock.AddComponent<Done_Mover>().speed = -5f;
        });
        Wait(1f);
        float z = GameObject.Find("Rock").transform.position.z;
        Assert.InRange(z, -5.2f, -4.8f);
        Time.timeScale = 0;
        Wait(1f);
        Assert.Equal(z, GameObject.Find("Rock").transform.position.z);
    }

    [Fact]
    public void ABoltEnteringAnEnemyRemovesBothAndScores()
    {
        GameUtils.CurrentLevelScore = 0;
        Scene(() =>
        {
            Make("GameController", "GameController").AddComponent<Controller_MainGame>().enabled = false;
            GameObject enemy = Make("Enemy", "Enemy_Ship");
            Box(enemy, Vector3.one);
            enemy.AddComponent<DestroyByContact_Enemy>().scoreValue = 20;
            GameObject bolt = Make("Bolt", "Bolt");
            bolt.transform.position = new Vector3(0, 0, -3);
            Box(bolt, Vector3.one);
            bolt.AddComponent<Rigidbody>();
            bolt.AddComponent<Done_Mover>().speed = 10f;
        });
        Wait(0.5f);
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Null(GameObject.Find("Bolt"));
        Assert.Equal(20, GameUtils.CurrentLevelScore);
    }

    [Fact]
    public void TheBoundaryRemovesWhatLeavesItButThePlayer()
    {
        Scene(() =>
        {
            GameObject boundary = Make("Boundary", "Boundary");
            Box(boundary, new Vector3(10, 10, 10));
            boundary.AddComponent<Done_DestroyByBoundary>();
            foreach (string tag in new[] { "Player", "Asteroid" })
            {
                GameObject g = Make(tag, tag);
                Box(g, Vector3.one);
                g.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
            }
        });
        Wait(0.3f);
        Assert.NotNull(GameObject.Find("Asteroid"));
        Wait(0.5f);
        Assert.Null(GameObject.Find("Asteroid"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void LazyLoadShowsItsObjectAfterTheDelayUnlessDisabledBefore()
    {
        LazyLoad lazy = null;
        Scene(() =>
        {
            lazy = Make("Lazy").AddComponent<LazyLoad>();
            lazy.GO = Make("Child");
            lazy.GO.transform.parent = lazy.transform;
        });
        Assert.False(lazy.GO.activeSelf);
        Wait(0.4f);
        Assert.True(lazy.GO.activeSelf);

        lazy.gameObject.SetActive(false);
        lazy.gameObject.SetActive(true);
        Wait(0.1f);
        lazy.gameObject.SetActive(false);
        Wait(0.5f);
        Assert.False(lazy.GO.activeSelf);
    }

    [Fact]
    public void AnExceptionInAScriptReachesTheLogCallbackAndTheFrameGoesOn()
    {
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            ExceptionHandler.SetupExceptionHandling();
            Scene(() =>
            {
                Make("NoBody").AddComponent<Done_Mover>();
                Make("Smoke").AddComponent<Done_DestroyByTime>().lifetime = 0.1f;
            });
            Wait(0.2f);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("Exception : NullReferenceException", output.ToString());
        Assert.Null(GameObject.Find("Smoke"));
    }

    [Fact]
    public void AWeaponFiresFromItsOwnCopysSpawnPoint()
    {
        Scene(() =>
        {
            GameObject bolt = Engine.Prefab(Make("EnemyBolt", "Enemy_Bolt"));
            GameObject ship = Make("Ship");
            GameObject spawn = Make("Spawn");
            spawn.transform.parent = ship.transform;
            spawn.transform.localPosition = new Vector3(0, 0, -1);
            Done_WeaponController weapon = ship.AddComponent<Done_WeaponController>();
            weapon.shot = bolt;
            weapon.shotSpawn = spawn.transform;
            weapon.fireRate = 1f;
            weapon.delay = 0.1f;
            ship.AddComponent<AudioSource>();
            Engine.Prefab(ship);
            Object.Instantiate(ship, new Vector3(3, 0, 5), Quaternion.identity);
        });
        Wait(0.2f);
        GameObject shot = GameObject.Find("EnemyBolt(Clone)");
        Assert.Equal(new Vector3(3, 0, 4), shot.transform.position);
        Assert.Single(Tagged("Enemy_Bolt"));
    }
}
