/*
 * Runs a web service inside the test on a free loopback port and posts to it from the game: the
 * device once on the first Splash start, and scores with player details from the post-level and
 * Completed screens. Serve must come before the scene that posts, and Dispose stops the service
 * after each test. Tests that post without Serve show how the screens behave when nothing answers.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Posting to the web service stand-in, run inside the test on a free loopback port.</summary>
public class WebServiceTests : GameTest
{
    WebService service;

    void Serve()
    {
        // Binding port 0 lets the OS choose a free port; the probe is stopped so the service can
        // bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/TORBENIAWebInterface.asmx";
        // The address is published in WEBSERVICE_URL before the service starts.
        Environment.SetEnvironmentVariable("WEBSERVICE_URL", url);
        service = new WebService(url);
    }

    public override void Dispose()
    {
        if (service != null)
            service.Dispose();
        base.Dispose();
    }

    void BetweenLevels()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        GameUtils.LoadGameDetails();
        Load("Main");
        // With no hazards left to spawn, the level cannot end the player before the post-level
        // screen appears.
        Script<Controller_MainGame>().hazardCount = 0;
        Call(Script<Controller_MainGame>(), "StartNextLevel");
        // One frame lets the post-level screen draw.
        Engine.Step();
    }

    [Fact]
    public void TheFirstStartPostsTheDeviceOnceAndRetriesWhileTheServiceIsDown()
    {
        Load("Splash");
        // With no service, the device post fails and the flag stays 0, so it is tried again on the
        // next start.
        Assert.Equal(0, PlayerPrefs.GetInt("DeviceInfoPosted", 0));
        Serve();
        Load("Splash");
        Assert.Equal(1, PlayerPrefs.GetInt("DeviceInfoPosted", 0));
        Load("Splash");
        // A third start posts nothing more: the service has met the device once.
        Assert.Equal(1, service.DeviceCount);
    }

    [Fact]
    public void BetweenLevelsANewPlayerEntersANameAndPostsTheScoreForARank()
    {
        Serve();
        BetweenLevels();
        // A player with no posted details gets two fields, name and email.
        Assert.Equal(2, Engine.Drawn.Count(c => c.Kind == "TextField"));
        Click("emailDisclaimerButton");
        Assert.Contains("Why do we collect your name & email address?", Texts());
        Click("disclaimerBackButton");
        // A name of only spaces is not posted, and the post button stays.
        Engine.Type(1, "   ");
        Engine.Step();
        Click("Post Your Score!");
        Assert.False(GameUtils.PlayerDetailsPosted);
        Assert.Contains("Post Your Score!", Texts());
        Engine.Type(1, "  Ann  ");
        Engine.Step();
        Engine.Type(2, "ann@example.org");
        Engine.Step();
        Click("Post Your Score!");
        // The name is saved trimmed of its spaces.
        Assert.Equal("Ann", GameUtils.PlayerName);
        Assert.True(GameUtils.PlayerDetailsPosted);
        Assert.Equal("Ann", service.PlayerName(GameUtils.PlayerId));
        // The first player posted ranks first.
        Assert.Contains(Texts(), t => t.Contains("ranked\n\n #1\n"));
        Assert.DoesNotContain("Post Your Score!", Texts());

        BetweenLevels();
        Assert.Contains("Name: Ann", Texts());
        // Once posted, the name is shown and the fields are not offered again.
        Assert.DoesNotContain(Engine.Drawn, c => c.Kind == "TextField");
    }

    [Fact]
    public void AScoreWithNoServiceOrForAPlayerTheServiceNeverMetShowsTheError()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        PlayerPrefs.SetString("PlayerDetailsPosted", "True");
        // The prefs claim a player that has already posted with id 99, which the service never
        // saw.
        PlayerPrefs.SetInt("PlayerId", 99);
        for (int i = 0; i < 2; i++)
        {
            // The first pass has no service, the second has one that does not know id 99; both
            // show the error and hide the post button.
            if (i == 1)
                Serve();
            BetweenLevels();
            Click("Post Your Score!");
            Assert.Contains(Texts(), t => t.StartsWith("An error occurred posting your score."));
            Assert.DoesNotContain("Post Your Score!", Texts());
        }
    }

    void CompleteAndPost(string name, int score)
    {
        // The score saved for the last level is what the Completed screen posts.
        PlayerPrefs.SetInt("Level9Score", score);
        GameUtils.LoadGameDetails();
        Load("Completed");
        Engine.Type(1, name);
        Engine.Step();
        Click("Post Your Score!");
    }

    [Fact]
    public void TheCompletedScreenPostsTheFinalScoreAndRanksItAmongThePlayers()
    {
        Serve();
        CompleteAndPost("   ", 4000);
        Assert.False(GameUtils.PlayerDetailsPosted);
        Assert.Contains("Post Your Score!", Texts());
        CompleteAndPost("Cy", 4000);
        // The first new player gets id 1 and ranks first, with a prompt to play again.
        Assert.Equal(1, GameUtils.PlayerId);
        Assert.Contains(Texts(), t => t.Contains("ranked\n #1\n") && t.EndsWith("Play again to beat your Score!"));

        // A new identifier and cleared name and flag make the service treat the next post as a
        // second player.
        PlayerPrefs.SetString("UniqueIdentifier", Guid.NewGuid().ToString());
        PlayerPrefs.SetString("PlayerName", string.Empty);
        PlayerPrefs.SetString("PlayerDetailsPosted", "False");
        CompleteAndPost("Di", 3000);
        Assert.Equal(2, GameUtils.PlayerId);
        // The second player, posting 3000 against 4000, gets id 2 and ranks second.
        Assert.Contains(Texts(), t => t.Contains("ranked\n #2\n"));
    }
}
