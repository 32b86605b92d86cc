using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void VerifyEmailAddressTakesOneAtAndADottedDomain()
    {
        Assert.True(MailManager.VerifyEmailAddress("ana@example.com"));
        // The address must have exactly one @, and a domain with a dot that is not its last
        // character. Each false case breaks exactly one of these rules.
        Assert.False(MailManager.VerifyEmailAddress("ana.example.com"));
        Assert.False(MailManager.VerifyEmailAddress("ana@ex@ample.com"));
        Assert.False(MailManager.VerifyEmailAddress("ana@example"));
        Assert.False(MailManager.VerifyEmailAddress("ana@example."));
        Assert.False(MailManager.VerifyEmailAddress(""));
    }

    [Fact]
    public void SplashPlaysAnIntroThenLoadsTheMenu()
    {
        // Either intro clip may play.
        Assert.Matches(@"\(video\) IntroVideo: Intro[AB]", Start(0, "wait 3.5"));
        Assert.Contains("welcomeText: Welcome! Find a cereal box and run.", Screen());
    }

    [Fact]
    public void LanguageSliderRewritesTheMenuAndIsKeptForTheNextStart()
    {
        Start(0, "wait 3.5\nslide LanguageSlider 0\nquit");
        // Slider 0 switches the menu to Spanish and swaps the instructions clip. Quit saves that
        // choice.
        Assert.Contains("welcomeText: ¡Bienvenido! Encuentra una caja de cereal y corre.", Screen());
        Assert.Equal("InstruccionesES", Find<MenuManagerScript>().videoPlayer.clip.name);

        Restart();
        Start(0, "wait 3.5");
        // On the next start, the saved Spanish choice is applied before any slide.
        Assert.Contains("startButtonText: Empezar", Screen());
        Do("slide LanguageSlider 1");
        Assert.Contains("startButtonText: Start", Screen());
        Assert.Equal("InstructionsEN", Find<MenuManagerScript>().videoPlayer.clip.name);

        Restart();
        File.Delete("PlayerPrefs.json");
        // With no saved choice and a French LANG, the system language is Unknown, and that also
        // gives Spanish.
        Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
        Assert.Contains("startButtonText: Empezar", Start(0, "wait 3.5\nscreen"));
    }

    [Fact]
    public void ExitEndsTheRunWithThePrefsSaved()
    {
        Host.Run(new StringReader("wait 3.5\nclick Exit\nslide LanguageSlider 0"));
        string prefs = File.ReadAllText("PlayerPrefs.json");
        // Lang is still English, so the slide after Exit never took effect. Scores is saved as 0.
        Assert.Contains("\"Scores\":0", prefs);
        Assert.Contains("\"Lang\":\"English\"", prefs);
    }

    [Fact]
    public void NamesTypedOnTheMenuAndTheNameCanvasGreetThePlayerNextTime()
    {
        Start(0, "wait 3.5\nclick Start\nquit");
        Restart();
        // Start with an empty name stores nothing, so no Continue is offered on the next start.
        Assert.DoesNotContain("[Continue]", Start(0, "wait 3.5\nscreen"));
        Do("type NameInput Ana\nclick Start\nquit");
        Restart();
        string screen = Start(0, "wait 3.5\nscreen");
        // A typed name is kept and greets the player on the next start.
        Assert.Contains("dudeName: Ana", screen);
        Assert.Contains("welcomeText2: Welcome back!", screen);
        Assert.DoesNotContain("welcomeText:", screen);

        // A new name typed on the name canvas during a round replaces the old one after Play
        // again.
        Do("click Continue\nclick Run\nwait 0.1\nclick nubis_24\ntype NameInput Leo\nclick Start\nwait 8\nclick PlayAgain\nwait 0.1\nclick nubis_24");
        Assert.Contains("playernametext: Leo", Screen());
        // The restarted round counts down from 3 again.
        Assert.Contains("counter: 2", Do("click Start\nwait 1.1\nscreen"));
    }

    [Fact]
    public void ScoresFlagOpensTheScoresOnceAndPauseOrQuitClearIt()
    {
        Prefs("{\"Scores\": 2}");
        // A stored Scores value of 2 opens the scores page on scene 1 and is cleared to 0 at once.
        Assert.Contains("ScoresTitle:", Start(1, "wait 0.1\nscreen"));
        Assert.Equal(0, PlayerPrefs.GetInt("Scores"));
        // Neither pause nor quit puts the flag back, and quit writes the 0 to the file.
        Do("send Music changescreens\npause");
        Assert.Equal(0, PlayerPrefs.GetInt("Scores"));
        Do("send Music changescreens\nquit");
        Assert.Contains("\"Scores\":0", File.ReadAllText("PlayerPrefs.json"));
    }

    [Fact]
    public void MusicFollowsTheMenuButtonsWithFades()
    {
        Start(0, "wait 3.5");
        string heard = Do("click Start");
        var music = Find<MusicManager>().GetComponent<AudioSource>();
        // Start has faded the music almost to silence.
        Assert.True(music.volume < 0.1f);
        heard += Do("wait 0.1\nclick Instructions\nclick PlayVideo\nclick BackInstructions\nclick Scores");
        Assert.Equal("GameMusic", music.clip.name);
        heard += Do("click Back\nclick Run");
        // Back and Run bring the volume back to full.
        Assert.Equal(1, music.volume);
        // Lines beginning with "(" give the sound and video log in order, including the stop
        // caused by playing the instructions video.
        Assert.Equal(new[] { "(audio) Music: SearchMarker", "(video) InstructionsVideo: InstructionsEN", "(audio) Music: stop",
            "(audio) Music: SearchMarker", "(audio) Music: MenuMusic", "(audio) Music: GameMusic" }, Lines(heard, "("));
    }

    [Fact]
    public void MailIsCheckedThenRegisteredOnTheServer()
    {
        StubServer server = StartServer();
        string said = Start(0, "wait 3.5\ntype MailInput ana@\nclick Submit\ntype MailInput ana@example.com\nclick Submit\nwait 0.1");
        // The first address lacks a domain, so only the warning animation plays.
        Assert.Contains("(animator) WrongMail: Show", said);
        // The server receives only the second, valid address.
        Assert.Equal(new[] { "ana@example.com" }, server.Mails);
        Assert.Equal(1, PlayerPrefs.GetInt("MailSend"));
        string screen = Screen();
        Assert.Contains("txt_PanelMailConfirm_1: Thank you!", screen);
        Assert.Contains("[WallpaperButton]", screen);
        Assert.DoesNotContain("[ResendButton]", screen);
    }

    [Fact]
    public void MailWithoutTheServerShowsTheErrorAndKeepsResend()
    {
        Start(0, "wait 3.5\ntype MailInput ana@example.com\nclick Submit\nwait 0.1");
        string screen = Screen();
        // With no server listening, the error text shows, resend stays available and MailSend is
        // not stored.
        Assert.Contains("text_Error: No connection, try again later", screen);
        Assert.Contains("[ResendButton]", screen);
        Assert.False(PlayerPrefs.HasKey("MailSend"));
    }

    [Fact]
    public void StoredMailIdZeroShowsResendWithoutOpeningThePanel()
    {
        Prefs("{\"MailSend\": 0}");
        string screen = Start(1, "wait 0.1\nscreen");
        // A stored MailSend of 0 offers resend without opening the mail panel.
        Assert.Contains("[ResendButton]", screen);
        Assert.DoesNotContain("[WallpaperButton]", screen);
        Assert.DoesNotContain("txt_PanelMail:", screen);
    }

    [Fact]
    public void SignInPromptsOnceThenRemembersTheAccountUntilReset()
    {
        SignIn("Ana Ruiz", "ana@example.com");
        Start(1, "wait 2.1\nquit");
        Assert.Equal("ana@example.com", PlayerPrefs.GetString("userMail"));

        Restart();
        SignIn(null, null);
        string said = Start(1, "wait 2.1");
        // The second start gets no account from SignIn, yet it names the saved user.
        Assert.Contains("Facebook usernam: Ana Ruiz", said);
        // The second start makes no profile request.
        Assert.DoesNotContain("/me", said);
        Do("click Reset");
        Assert.False(PlayerPrefs.HasKey("userName"));
    }

    [Fact]
    public void SignInIsCancelledWithoutAnAccount()
    {
        // With no account, sign-in logs a cancel and stores no name.
        Assert.Contains("User cancelled login", Start(1, "wait 0.1\nclick FacebookLogin"));
        Assert.False(PlayerPrefs.HasKey("userName"));
    }

    [Fact]
    public void BestScorePerBoxOnlyRises()
    {
        Start(1, "wait 0.1");
        ScoresSorter.Instance.AddScore("nubis_24", 5);
        ScoresSorter.Instance.AddScore("nubis_24", 3);
        // An unknown box name is ignored without an error, and for nubis_24 the lower 3 leaves the
        // best at 5.
        ScoresSorter.Instance.AddScore("unknown", 9);
        Assert.Equal(5, PlayerPrefs.GetInt("ChocoNubisScore"));
        Assert.Equal(5, ScoresSorter.Instance.ScoreChocoNubis);
    }

    [Fact]
    public void WheelTurnsUntilSwitchedOff()
    {
        Start(1, "wait 0.5\nclick SpinOff");
        var wheel = Find<rotation>().transform;
        float angle = wheel.localEulerAngles.z;
        Assert.True(angle > 20);
        Do("wait 0.5");
        // SpinOff stops the wheel, so the angle is unchanged half a second later.
        Assert.Equal(angle, wheel.localEulerAngles.z);
        Do("click SpinOn\nwait 0.5");
        Assert.True(wheel.localEulerAngles.z > angle + 20);
        angle = wheel.localEulerAngles.z;
        // A second SpinOn does not speed the wheel up: half a second still adds between 20 and 40
        // degrees.
        Do("click SpinOn\nwait 0.5");
        Assert.InRange(wheel.localEulerAngles.z, angle + 20, angle + 40);
    }
}
