/*
 * Each test's constructor clears the static AppChair.Instance and Player.objects, sends Console
 * output to a StringWriter, and loads the menu, so every test starts at a fresh menu. Test lines
 * then go through Program.Play, and checks read the captured output with a regex count or look up
 * objects by name, taking the first one in creation order.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each use of the scripts played through the start's own lines, as `dotnet run` plays them.
public class ScriptTests
{
    readonly StringWriter output = new StringWriter();

    public ScriptTests()
    {
        // Static state outlives each test, so the instance and the object list are cleared before
        // the menu loads again.
        AppChair.Instance = null;
        Player.objects.Clear();
        // Output is captured before the first load, so lines written while loading are counted
        // too.
        Console.SetOut(output);
        Play("load MainMenu");
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Play(line);
    }

    int Count(string text)
    {
        return Regex.Matches(output.ToString(), text).Count;
    }

    int Ads { get { return Count("Interstitial shown"); } }

    static GameObject Find(string name)
    {
        return Player.objects.Find(o => o.name == name);
    }

    [Fact]
    public void FirstAppChairSurvivesLoadsAndCopiesDestroyThemselves()
    {
        AppChair first = AppChair.Instance;
        // Each load adds another AppChair, yet only one stays, and the ad networks start only
        // once.
        Play("load LevelScene", "load MainMenu");
        Assert.Same(first, AppChair.Instance);
        Assert.Single(Player.objects.FindAll(o => o.name == "AppChair"));
        Assert.Equal(1, Count("Ad networks initialized"));
    }

    [Fact]
    public void FirstAdShowsAfterItsDelay()
    {
        // Together these waits place the first ad between 2.9 and 3.1 seconds after the menu load.
        Play("wait 2.9");
        Assert.Equal(0, Ads);
        Play("wait 0.2");
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void ShowAdRestartsTheCooldownThatShowAdSafelyKeeps()
    {
        // The waits put the calls at about 0.1, 3.3, 8.2 and 8.4 seconds after the menu load.
        Play("wait 0.1");
        AppChair.Instance.ShowAd();
        Play("wait 3.2"); // the first ad is cancelled
        AppChair.Instance.ShowAdSafely();
        Assert.Equal(1, Ads);
        Assert.Equal(1, Count("Won't show ad. Safety first!"));
        AppChair.Instance.ShowAd();
        Play("wait 4.9");
        AppChair.Instance.ShowAdSafely();
        Assert.Equal(2, Ads);
        Play("wait 0.2");
        AppChair.Instance.ShowAdSafely();
        Assert.Equal(3, Ads);
        Play("wait 5.1", "resume"); // the early ad counts as the first
        Assert.Equal(4, Ads);
    }

    [Fact]
    public void SceneLoadsShowAdsOnRefreshAndOnLevelSceneFromElsewhere()
    {
        Play("load MainMenu", "load LevelScene", "load CubIntro", "load LevelScene");
        Assert.Equal(0, Ads);
        // Loading Map a second time is the refresh that shows the one ad, and the two LevelScene
        // loads after it add two more.
        Play("load Map", "load Map");
        Assert.Equal(1, Ads);
        Play("load LevelScene", "load LevelScene");
        Assert.Equal(3, Ads);
        Play("load MainGameIntro", "load MainGameIntro", "load MainMenu", "load MainMenu");
        Assert.Equal(3, Ads);
    }

    [Fact]
    public void ResumeShowsAnAdOnlyAfterTheFirstAd()
    {
        Play("pause", "resume");
        Assert.Equal(0, Ads);
        // 8.5 seconds is past the first ad's delay, so the ad counted before resume is that first
        // ad.
        Play("wait 8.5", "pause");
        Assert.Equal(1, Ads);
        Play("resume");
        Assert.Equal(2, Ads);
    }

    [Fact]
    public void MenuShowsAndPlaysTheTitleAfterHalfASecond()
    {
        // By 0.4 seconds the title is on and at its offset, and its animation plays between 0.4
        // and 0.6 seconds.
        Play("wait 0.4");
        Assert.True(Find("Title").activeSelf);
        Assert.Equal(new Vector3 { y = 2 }, Find("Title").transform.localPosition);
        Assert.Equal(0, Count("Title animation plays"));
        Play("wait 0.2");
        Assert.Equal(1, Count("Title animation plays"));
        Play("wait 2");
        Assert.False(Find("CreditsScreen").activeSelf);
    }

    [Fact]
    public void MenuWithoutCFObjectTakesTheTaggedObject()
    {
        GameObject tagged = new GameObject("Tagged") { tag = "CFObject" };
        MainMenuEffects menu = new GameObject("Menu").AddComponent<MainMenuEffects>();
        menu.m_effects = new[] { new MainMenuEffectData { m_effect_sync = Find("Title").AddComponent<EffectManager>() } };
        Player.Frame(0.1f);
        Assert.Same(tagged, menu.CFObject);
    }

    [Fact]
    public void KeyCPlaysBothCreditsEffectsThenShowsTheCredits()
    {
        Play("wait 1", "key C");
        Assert.False(Find("MainMenu").activeSelf);
        Assert.False(Find("Title").activeSelf);
        Assert.Equal(new Vector3 { y = -1 }, Find("CreditsFendator").transform.localPosition);
        Assert.Equal(1, Count("CreditsFendator animation plays"));
        Assert.Equal(1, Count("Credits animation plays"));
        Assert.False(Find("CreditsScreen").activeSelf);
        // The credits screen shows only after 1.1 more seconds, once the credits effects have
        // played.
        Play("wait 1.1");
        Assert.True(Find("CreditsScreen").activeSelf);
    }
}
