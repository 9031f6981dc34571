/*
 * Checks the menu scene through the Play harness, starting each test fresh with time scale 1 and
 * the default company name and bundle id. Each test sends typed commands, then asserts on printed
 * output, on which objects are active, on label text, or on the active scene's build index. The
 * URL tests change Application.companyName partway through to reach other branches.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base("Menu")
    {
    }

    /// <summary>
    /// Counts transforms whose object is tagged "Location", so a test can prove that re-entering
    /// the menu does not create a second one.
    /// </summary>
    private static int Locations()
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.tag == "Location");
    }

    [Fact]
    public void LoadingStaysUntilDataReportsAndTheLocationIsMadeOnce()
    {
        Assert.Contains("Audio: MenuMusic at volume 0.5", Printed);
        // The loading label is still up at 0.8 seconds and gone by 1.2 seconds, so data is
        // reported somewhere in that window.
        Do("wait 0.8");
        Assert.True(Shown("LoadingText"));
        Do("wait 0.4");
        Assert.False(Shown("LoadingText"));
        Assert.Equal(1, Locations());
        // This goes to TestAds and back to build index 0; the count staying 1 shows the location
        // is made only once.
        Do("LoadingManager LoadSceneAsync TestAds", "wait 0.5", "TestAds Restart", "wait 0.5");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Locations());
    }

    [Fact]
    public void LoadingTextCyclesOnUnscaledTimeAndWraps()
    {
        // The label still advances with timeScale at zero, so its cycle cannot depend on scaled
        // time.
        Time.timeScale = 0f;
        Assert.Equal("Loading", TextOf("LoadingText"));
        Do("wait 0.6");
        Assert.Equal("Loading.", TextOf("LoadingText"));
        // After a further 1.8 seconds (2.4 in total) the text is back to plain "Loading", so the
        // dots wrap.
        Do("wait 1.8");
        Assert.Equal("Loading", TextOf("LoadingText"));
    }

    [Fact]
    public void PlayShowsTheLoadingPanelUntilTheSceneLoads()
    {
        // By 1.2 seconds the first loading has finished, so the label seen next belongs to the
        // scene load, which completes within 0.2 seconds.
        Do("wait 1.2", "LoadingManager LoadSceneAsync Game");
        Assert.True(Shown("LoadingText"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Do("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NextSceneWrapsAfterTheLast()
    {
        Do("SceneSwaper NextScene");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Started directly in TestAds, NextScene wraps back to build index 0.
        Program.Start("TestAds");
        Do("SceneSwaper NextScene");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PolicyUrlComesFromInitOrTheCompanyTable()
    {
        // The default company name picks a URL from a table, an unlisted name prints an empty URL,
        // and a urlPolicy set on the init component takes over.
        Do("Policy OpenPolicy");
        Assert.Contains("OpenURL: https://policy01.example/privacy-policy", Printed);
        Application.companyName = "Unlisted";
        Do("Policy OpenPolicy");
        // EndsWith with a bare newline proves that the URL printed was empty.
        Assert.EndsWith("OpenURL: \n", Printed);
        Get<GBNHZinit>("GBNHZinit").urlPolicy = "https://configured.example/policy";
        Do("Policy OpenPolicy");
        Assert.Contains("OpenURL: https://configured.example/policy", Printed);
    }

    [Fact]
    public void GameUrlOpensTheStorePageOrThePublisherPage()
    {
        Do("GamePage OpenGameURL", "MoreGames OpenGameURL");
        Assert.Contains("OpenURL: market://details?id=com.example.icecreamcafe", Printed);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=DorsaTix", Printed);
        Application.companyName = "ValnoNix";
        Do("GamePage OpenGameURL");
        Assert.Contains("OpenURL: http://www.amazon.com/gp/mas/dl/android?p=com.example.icecreamcafe", Printed);
        Application.companyName = "Unlisted";
        // Only output after this length is checked, so earlier OpenURL lines do not count.
        int before = Printed.Length;
        Do("MoreGames OpenGameURL");
        Assert.DoesNotContain("OpenURL", Printed.Substring(before));
    }

    [Fact]
    public void YouTubeOpensTheChannel()
    {
        Do("YouTube OpenUrlYouTube");
        Assert.Contains("OpenURL: https://www.youtube.com/channel/CHANNEL_ID?sub_confirmation=1", Printed);
    }

    [Fact]
    public void OneAudienceGetsTheAppKey()
    {
        // No command is sent; starting the scene is enough to make the Java init call with the
        // key.
        Assert.Contains("Java: com.oneaudience.unity.OneAudienceUnityManager.init(Your-App-KEY)", Printed);
    }
}
