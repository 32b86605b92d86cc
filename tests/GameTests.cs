/*
 * Drives whole game scenes through the console script that Play runs: wait, click, key, send, type
 * and screen lines. Each test then checks the returned text, which holds tagged lines such as
 * (animator), (audio) and (particles) and screen dumps of named texts and [buttons]. Tests also
 * reach live components through Find<T>, either to read positions, scores and colours or to force
 * a value, such as the clock slider, before the script goes on with Do. State carries across
 * Restart only through PlayerPrefs.json and highscores.json. Prefs seeds PlayerPrefs.json, and
 * StartServer stands in for the web services.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void GameTextsFollowTheSavedLanguage()
    {
        Prefs("{\"Lang\": \"English\"}");
        Assert.Contains("searchingMarker: Looking for a cereal box...", Start(2, "wait 0.1\nscreen"));
        Restart();
        // A saved language of Unknown gives the Spanish texts, not the English ones.
        Prefs("{\"Lang\": \"Unknown\"}");
        Assert.Contains("searchingMarker: Buscando una caja de cereal...", Start(2, "wait 0.1\nscreen"));
    }

    [Fact]
    public void FoundBoxPutsItsFruitOnTheTrees()
    {
        Round("ronis_24");
        string screen = Do("wait 6\nscreen");
        // Trees are listed with their fruit name followed by a position. The ronis_24 box shows
        // only its own fruit.
        Assert.Contains("chocoronis (", screen);
        Assert.DoesNotContain("frutirolls (", screen);
    }

    [Fact]
    public void RoundWelcomesCountsDownThenRunsSpawnsAndSpeedsUp()
    {
        Assert.Contains("RUReady: Are you ready?", Start(0, "wait 3.5\nclick Start\nclick Run\nwait 0.1\nclick glacs1_24\nscreen"));
        // The countdown drops one step per second. It reads 2 after 1.1 s, 1 a second later and
        // GO! a second after that, which is also when the run animation starts.
        Assert.Contains("counter: 2", Do("click Start\nwait 1.1\nscreen"));
        Assert.Contains("counter: 1", Do("wait 1\nscreen"));
        string go = Do("wait 1\nscreen");
        Assert.Contains("counter: GO!", go);
        Assert.Contains("(animator) Player: run", go);
        // A spawned obstacle is named Rock or Tree and sits at x 0, y 0, with some z ahead.
        Assert.Matches(@"(Rock|Tree) \(0, 0, [0-9.]+\)", Do("wait 2.5\nscreen"));
        var spawner = Find<Spawner>();
        // About 5.6 s into the run, the spawner has already sped the obstacles up and shortened
        // the gap between spawns.
        Assert.True(spawner.obstacleSpeed > 6);
        Assert.True(spawner.startTimeObstacles < 2);
        ObstacleScript obstacle = spawner.GetComponentInChildren<ObstacleScript>();
        float z = obstacle.transform.position.z;
        // Once stillPlayingToFalse is sent, obstacles stop moving, so z is the same a second
        // later.
        Do("send Spawner stillPlayingToFalse\nwait 1");
        Assert.Equal(z, obstacle.transform.position.z);
    }

    [Fact]
    public void LanesStopAtTheEdgesAndJumpLiftsTheColliders()
    {
        Round("glacs1_24");
        var player = Find<PlayerMoveControls>();
        Do("click Right\nclick Right\nwait 1.1");
        // Two Right clicks take the player from the middle to x 1, once the 1.1 s wait lets the
        // move finish.
        Assert.Equal(1, player.transform.position.x, 2);
        // Three Left clicks from x 1 stop at x -1, so the extra click past the edge is ignored.
        Do("click Left\nclick Left\nclick Left\nwait 1.1");
        Assert.Equal(-1, player.transform.position.x, 2);
        Assert.Contains("(animator) Player: jump", Do("click Jump\nwait 0.3"));
        // A second Jump while still in the air logs no new jump.
        Assert.DoesNotContain("jump", Do("click Jump"));
        // During a jump the low collider is switched off and the upper one is on. A second later
        // both are back the other way.
        Assert.False(player.lowCollider.activeSelf);
        Assert.True(player.upperCollider.enabled);
        Do("wait 1");
        Assert.True(player.lowCollider.activeSelf);
        Assert.False(player.upperCollider.enabled);
    }

    [Fact]
    public void PassedObstaclesScoreAndGoThenAHitEndsTheRoundWithSoundAndKeepsTheScore()
    {
        Round("glacs1_24");
        Do("click Right\nwait 12");
        Assert.True(Find<Manager>().score > 0);
        // By now obstacles behind the player have been removed, so none remains at z -5 or below.
        Assert.All(Find<Spawner>().GetComponentsInChildren<ObstacleScript>(), o => Assert.True(o.transform.position.z > -5));
        string said = Do("click Left\nwait 8\nclick Left\nclick Right\nwait 1");
        // Exactly one hit and one GameOver sound are logged, even though the steering goes on
        // after the crash.
        Assert.Single(Lines(said, "(animator) Player: hit"));
        Assert.Single(Lines(said, "(audio) ARManager: GameOver"));
        string screen = Screen();
        int score = (int)Find<Manager>().score;
        Assert.Contains("felicidadesText: Well done!", screen);
        // The score shows in both texts and is saved as GlacsScore, cast to int to match the
        // stored value.
        Assert.Contains("textNumber: " + score, screen);
        Assert.Contains("finalScore: " + score, screen);
        Assert.Equal(score, PlayerPrefs.GetInt("GlacsScore"));
        Assert.True(Find<ARManager>().gameOver);
        // After the game over the clock slider no longer moves.
        Slider clock = Find<Timer>().timer;
        float left = clock.value;
        Do("wait 1");
        Assert.Equal(left, clock.value);
    }

    [Fact]
    public void GrabbedClockAddsTime()
    {
        Round("nubis_24");
        Do("wait 0.1");
        float lane = Find<timerScript>().transform.position.x;
        // The player steers into the clock's lane; no click is needed if the clock is already in
        // the middle lane.
        Do(lane > 0 ? "click Right" : lane < 0 ? "click Left" : "");
        string said = Do("wait 2.1");
        var timer = Find<Timer>();
        // The slider drains over time, so forcing it to 0.5 here means a final value above 0.9
        // must come from a pickup.
        timer.timer.value = 0.5f;
        said += Do("wait 2");
        Assert.Contains("(audio) TimerSound: ClockGrab", said);
        Assert.Contains("(particles) ClockParticles: play", said);
        Assert.True(timer.timer.value > 0.9f);
    }

    [Fact]
    public void EmptyClockEndsTheRoundAsTimesUpThroughItsColours()
    {
        Round("chocoglacs_24");
        Do("click Right\nwait 9");
        var timer = Find<Timer>();
        Assert.Equal(timer.normal, timer.fill.color);
        // Refilling the slider and setting speed 1 makes it drain fast enough to pass each colour
        // threshold within a second.
        timer.timer.value = 1;
        timer.speed = 1;
        Do("wait 0.6");
        // After 0.6 s the fill shows the half colour.
        Assert.Equal(timer.half, timer.fill.color);
        Do("wait 0.2");
        // After 0.8 s the background shows the low colour.
        Assert.Equal(timer.low, timer.circuloBackground.color);
        string said = Do("wait 1");
        Assert.Contains("(animator) Player: gameover", said);
        Assert.Contains("timesupText: Time's up!", Screen());
        Assert.True(Find<Manager>().score > 0);
        Assert.Equal(Find<Manager>().score, PlayerPrefs.GetInt("ChocoGlacsScore"));
    }

    [Fact]
    public void PauseFreezesTheRoundUntilResumed()
    {
        Round("glacs1_24");
        Assert.Contains("[Resume]", Do("click Pause\nwait 2\nscreen"));
        // Paused for 2 s, the countdown still reads 3.
        Assert.Contains("counter: 3", Screen());
        string screen = Do("click Resume\nwait 1.1\nscreen");
        Assert.Contains("counter: 2", screen);
        Assert.DoesNotContain("[Resume]", screen);
    }

    [Fact]
    public void PlayAgainRestartsTheRoundAndFinishShowsTheBoxScoreInTheMenu()
    {
        Round("FrutiRolls_24");
        Do("click Right\nwait 12\nclick Left\nwait 8");
        float score = Find<Manager>().score;
        Do("click PlayAgain\nwait 0.1");
        // Play again hides the results panel.
        Assert.DoesNotContain("felicidadesText", Screen());
        string said = Do("click FrutiRolls_24\nclick Start\nwait 8\nclick Finish\nwait 0.1");
        Assert.Contains("(audio) Music: MenuMusic", said);
        string screen = Screen();
        Assert.Contains("scoreTextFrutiRolls: " + score + " PTS", screen);
        Assert.Contains("ScoresTitle: Best scores", screen);
        // The Scores flag is 0 again, because the menu has already opened the scores page.
        Assert.Equal(0, PlayerPrefs.GetInt("Scores"));
    }

    [Fact]
    public void ResetAfterAGameOverPlaysANewRound()
    {
        Round("glacs1_24");
        // The script ends a round by message, resets it and plays another, which must still score
        // and still register a hit.
        Do("wait 4\nsend Manager GameOver\nsend Manager ResetButton\nclick Start\nclick Right\nwait 12");
        Assert.True(Find<Manager>().score > 0);
        Assert.Contains("(animator) Player: hit", Do("click Left\nwait 6"));
    }

    [Fact]
    public void HighScoreTableSortsRowsKeepsThemInItsFileAndNamesTheBest()
    {
        Prefs("{\"PlayerName\": \"Ana\"}");
        string said = Start(2, "wait 0.1\nsend Scores AddScore 5\nsend Scores ShowHighScores\nsend Scores SubstractScore 3\nsend Scores ShowHighScores\nsend Scores getTopPlayer\nwait 0.1");
        Assert.Contains("Best player  Ana with 5", said);
        string screen = Screen();
        // Adding 5 and then subtracting 3 leaves two rows, sorted from highest to lowest: 5, then
        // 2.
        Assert.Equal(new[] { "textScore: 5", "textScore: 2" }, Lines(screen, "textScore"));
        Assert.Contains("TopScore: 5", screen);

        Restart();
        Start(2, "wait 0.1\nsend Scores ShowHighScores\nwait 0.1");
        // After a restart both rows are read back, and a third row of 0 appears under them.
        Assert.Equal(new[] { "textScore: 5", "textScore: 2", "textScore: 0" }, Lines(Screen(), "textScore"));
        // Counting occurrences of Score" in the file: three entries split the text into four
        // pieces, which gives 3.
        Assert.Equal(3, File.ReadAllText("highscores.json").Split("Score\"").Length - 1);
    }

    [Fact]
    public void NotificationReachesThePushServiceForThisDevice()
    {
        StubServer server = StartServer();
        Start(2, "wait 0.1");
        string id = Find<ScriptOneS>().id_device;
        // The message text carries a quote and a brace.
        Assert.Contains("\"recipients\": 1", Do("send Notifications EnviarNotificacion " + id + " \"Hola\"}\nwait 0.1"));
        JsonElement sent = JsonDocument.Parse(server.Notifications.Single()).RootElement;
        Assert.Equal(id, sent.GetProperty("include_player_ids")[0].GetString());
        // That text must reach the push payload's contents.en unchanged, addressed to this
        // device's id.
        Assert.Equal("\"Hola\"}", sent.GetProperty("contents").GetProperty("en").GetString());
    }

    [Fact]
    public void TunnelMeshIsTurnedInsideOut()
    {
        Start(2, "wait 0.1");
        Mesh mesh = Find<ReverseNormals>().GetComponent<MeshFilter>().mesh;
        Assert.All(mesh.normals, n => Assert.Equal(1, n.z));
        Assert.Equal(new[] { 1, 0, 2, 3, 2, 0 }, mesh.GetTriangles(0));
        // The collider must hold the same mesh instance as the filter, not a copy.
        Assert.Same(mesh, Find<ReverseNormals>().GetComponent<MeshCollider>().sharedMesh);
    }

    [Fact]
    public void StarsTurnToANewAngleEachTimeTheyShow()
    {
        Start(2, "wait 0.1");
        GameObject stars = Find<PlayerMoveControls>().particlesStars;
        stars.SetActive(true);
        float first = stars.transform.localEulerAngles.z;
        stars.SetActive(false);
        // Hiding and showing the stars again must give a different z angle.
        stars.SetActive(true);
        Assert.NotEqual(first, stars.transform.localEulerAngles.z);
    }

    [Fact]
    public void KeyboardSceneMovesWithinItsLanesJumpsAndEnds()
    {
        Start(3, "wait 0.1\nkey D\nwait 0.3\nkey D\nwait 0.3\nkey D\nwait 0.3");
        Assert.Equal(0.2353f, Find<PlayerMoveControls_old>().transform.position.x, 3);
        string said = Do("key Space\nkey W\nwait 0.3\nkey Space\nkey R");
        // Two Space presses give only one jump of the old player.
        Assert.Single(Lines(said, "(animator) OldPlayer: jump"));
        Assert.Contains("(animator) Model: jump", said);
        Assert.Contains("(animator) Model: run", said);
        Assert.Contains("game over, obstacle", said);
        Assert.True(Find<ARManager>().gameOverPanel.activeSelf);
    }
}
