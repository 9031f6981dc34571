/*
 * TestAdsTests plays the TestAds scene through its two data loads, a reward and a restart.
 * RecipeTests builds Recipe objects without running a constructor and sets the private
 * needIngredients list through Scenes.Set, then tests IsMatch and the copy constructor.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using Xunit;

public class TestAdsTests : Play
{
    public TestAdsTests() : base("TestAds")
    {
    }

    [Fact]
    public void ReportsBothLoadsAndHidesLoadingOnlyAfterBoth()
    {
        // At 1.2 seconds only one source has reported, so the loading label stays up.
        Do("wait 1.2");
        Assert.Contains("Не загружены данные по Crosspromo и Youtube", TextOf("CharText"));
        Assert.True(Shown("LoadingText"));
        // One second later the file data has arrived and the label is gone, so it waits for both
        // reports.
        Do("wait 1");
        Assert.Contains("Загружены данные из <b>файла</b>\n0 - Knight (32) <color=red>100</color>\n1 - Archer (24)", TextOf("CharText"));
        Assert.False(Shown("LoadingText"));
        Do("TestAds Reward");
        Assert.Equal("Reward\n", TextOf("CharText"));
        Do("TestAds Restart");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}

public class RecipeTests
{
    private static Recipe Needing(params string[] needs)
    {
        // GetUninitializedObject runs no constructor, so needIngredients holds only what
        // Scenes.Set puts there.
        Recipe recipe = (Recipe)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Recipe));
        Scenes.Set(recipe, ("needIngredients", new List<string>(needs)));
        return recipe;
    }

    [Fact]
    public void IsMatchComparesMultisetsInAnyOrder()
    {
        Assert.True(Needing("A", "B").IsMatch(new List<string> { "B", "A" }));
        // Duplicates count: two "A" needed against one given fails.
        Assert.False(Needing("A", "A").IsMatch(new List<string> { "A" }));
        // An extra given item also fails, so matching needs the same items with the same counts.
        Assert.False(Needing("A").IsMatch(new List<string> { "A", "B" }));
    }

    [Fact]
    public void CopyHasItsOwnList()
    {
        Recipe original = Needing("A");
        Recipe copy = new Recipe(original);
        ((List<string>)typeof(Recipe).GetField("needIngredients", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(original)).Add("B");
        Assert.True(copy.IsMatch(new List<string> { "A" }));
    }
}
