/*
 * xUnit tests that run the "Game" scene through Play and drive it with text steps given to Do,
 * such as "wait 2.2", "look Counter" or "GameManager ButtonHand", then read the result back from
 * UI text, sprite names, tray counts, animator states, Time.timeScale and the lines in Printed.
 * Each test starts from the scene's start state, so money begins at "0" and mood at "Neutral".
 * Helpers read shared state through the GameManager singleton and its static Money. Serve skips
 * the shop and trays by handing made items straight to CheckOrder against one fixed order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class GameTests : Play
{
    public GameTests() : base("Game")
    {
    }

    private static GameManager game
    {
        get { return GameManager.Instance; }
    }

    private static int OnTray(string tray)
    {
        return Get<Tray>(tray).items.Count;
    }

    /// <summary>
    /// Reads a timer text laid out like "Time: 01:05": characters 6-7 are minutes and 9-10 are
    /// seconds, so that text gives 1 * 60 + 5 = 65.
    /// </summary>
    private static int Seconds(string timer)
    {
        return int.Parse(timer.Substring(6, 2)) * 60 + int.Parse(timer.Substring(9, 2));
    }

    /// <summary>
    /// Builds an item of type T on a new object named after the type, passing the pair ("typeName",
    /// type) to Scenes.Add, so Serve can be given any drink or dessert without buying it.
    /// </summary>
    private static Item Made<T>(string type) where T : Item, new()
    {
        return Scenes.Add<T>(Scenes.Obj(type), ("typeName", type));
    }

    private string Mood
    {
        get { return Get<Image>("Mood").sprite.name; }
    }

    /// <summary>Serves the items for a drink-1, IceCream9 order; returns the pay.</summary>
    private int Serve(params Item[] items)
    {
        // Pay is read as the change in the static Money. Each call replaces the current order, so
        // every serve is judged against the same drink 1 and IceCream9.
        int before = GameManager.Money;
        game.currentOrder = new Order { drink = 1, Cream = "IceCream9" };
        game.CheckOrder(items);
        return GameManager.Money - before;
    }

    [Fact]
    public void GameStartsNeutralAndTheFirstCustomerOrders()
    {
        // The tuple compares mood sprite, money text and time scale in one assertion.
        Assert.Equal(("Neutral", "0", 1f), (Mood, TextOf("Money"), Time.timeScale));
        Assert.Contains("Audio: GameMusic at volume 0.5", Printed);
        Assert.Equal("Wait for the customer's order", TextOf("HelpText"));
        Assert.Null(game.currentOrder);
        Do("wait 2.2");
        Assert.NotNull(game.currentOrder);
    }

    [Fact]
    public void NewOrderShowsDrinkDessertRecipeAndCountsDown()
    {
        Do("wait 2.2");
        Transform container = GameObject.Find("ContainerPanel").transform;
        Assert.Equal(3, container.childCount);
        Assert.Equal("Drink" + game.currentOrder.drink, container.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Single(game.resepiesPanels, panel => panel.activeSelf);
        Assert.Equal("Buy what it needs: look at a shop and press Use", TextOf("HelpText"));
        // Countdown trace: with left seconds shown, one second later left - 1 is shown in white.
        // Waiting left - 30 more leaves about 29 seconds, which the test expects in red. A further
        // 40 seconds stops at 00:00 and never goes below it.
        int left = Seconds(TextOf("OrderTimer"));
        Do("wait 1");
        Assert.Equal(left - 1, Seconds(TextOf("OrderTimer")));
        Assert.Equal(Color.white, Get<Text>("OrderTimer").color);
        Do("wait " + (left - 30));
        Assert.Equal(Color.red, Get<Text>("OrderTimer").color);
        Do("wait 40");
        Assert.Equal("Time: 00:00", TextOf("OrderTimer"));
    }

    [Fact]
    public void ShopChargesOrDeniesAndIsOfferedOnlyWithRoom()
    {
        // Money starts at 0, so Use at the drink shop plays Denied and adds nothing. With 25 the
        // buy leaves "15" and puts one drink on its tray.
        Do("look Drink0Shop", "GameManager ButtonUse");
        Assert.Contains("Audio: Denied", Printed);
        Assert.Equal(0, OnTray("Drink0Tray"));
        GameManager.Money = 25;
        Do("GameManager ButtonUse");
        Assert.Equal((1, "15"), (OnTray("Drink0Tray"), TextOf("Money")));
        Assert.Contains("GBNFlurry: event \"Buy Item\"\nAudio: Buy", Printed);
        // The form tray already holds three forms, and the Use button stays hidden there.
        Do("look IceCreamFormShop");
        Assert.Equal(3, OnTray("IceCreamFormTray"));
        Assert.False(Shown("UseButton"));
    }

    [Fact]
    public void PressWaitsUntilPickThenDropsWhereAllowed()
    {
        // Pressing Hand with nothing picked prints the highlight line and hides the button.
        // Picking a form takes one from the tray (3 to 2). The button shows over CounterTray but
        // not over Drink0Tray, and the next press drops the form there.
        Do("look Counter", "GameManager ButtonHand");
        Assert.Contains("Counter: highlight 0", Printed);
        Assert.False(Shown("HandButton"));
        Do("look IceCreamForm(Clone)");
        Assert.Equal(2, OnTray("IceCreamFormTray"));
        Do("look Drink0Tray");
        Assert.False(Shown("HandButton"));
        Do("look CounterTray");
        Assert.True(Shown("HandButton"));
        Do("GameManager ButtonHand");
        Assert.Equal(1, OnTray("CounterTray"));
    }

    [Fact]
    public void IngredientUsedOnTheFormMakesTheDessert()
    {
        GameManager.Money = 10;
        // While chocolate is held, the Use button stays hidden over the empty form. The chocolate
        // goes back to its tray, and cream is applied first.
        Do("look ChocolateShop", "GameManager ButtonUse", "look CreamShop", "GameManager ButtonUse",
            "look Chocolate(Clone)", "GameManager ButtonHand", "look IceCreamForm(Clone)");
        Assert.False(Shown("UseButton"));
        // Cream on the form gives IceCream3 and the cream object is hidden; chocolate then turns
        // it into IceCream6.
        Do("look ChocolateTray", "GameManager ButtonHand", "look Cream(Clone)", "GameManager ButtonHand", "look IceCreamForm(Clone)", "GameManager ButtonUse");
        Item form = Get<IceCreamForm>("IceCreamForm(Clone)");
        Assert.Equal("IceCream3", form.TypeName);
        Assert.False(Shown("Cream(Clone)"));
        Do("look Chocolate(Clone)", "GameManager ButtonHand", "look IceCreamForm(Clone)", "GameManager ButtonUse");
        Assert.Equal("IceCream6", form.TypeName);
    }

    [Fact]
    public void ServingAtTheCounterScoresAndTheNextCustomerComes()
    {
        Do("wait 2.2", "look IceCreamForm(Clone)", "GameManager ButtonHand", "look CounterTray", "GameManager ButtonHand");
        // Making the order's dessert the bare form lets the form on the counter match. With no
        // drink the serve gives Match 1, Mistakes 1 and money "10".
        game.currentOrder.Cream = "IceCreamForm";
        Do("look Counter", "GameManager ButtonUse");
        Assert.Contains("Match = 1\nMistakes = 1\nThe customer leaves", Printed);
        Assert.Equal((0, "10", "Close"), (OnTray("CounterTray"), TextOf("Money"), Get<Animator>("OrderPanel").state));
        Assert.Null(game.currentOrder);
        Assert.False(Shown("ShowOrderButton"));
        // Once the customer leaves the timer text is empty, and the next order arrives within five
        // more seconds.
        Do("wait 1");
        Assert.Equal("", TextOf("OrderTimer"));
        Do("wait 5");
        Assert.NotNull(game.currentOrder);
    }

    [Fact]
    public void FullClientTableServesThroughTheBot()
    {
        // One form on the client table leaves the order open. The second form triggers serving,
        // with two mistakes, clears the table and ends the order.
        Do("wait 2.2", "look IceCreamFormTrayPlace1", "GameManager ButtonHand", "look ClientTable", "GameManager ButtonHand");
        Assert.NotNull(game.currentOrder);
        Do("look IceCreamFormTrayPlace1", "GameManager ButtonHand", "look ClientTable", "GameManager ButtonHand");
        Assert.Contains("Mistakes = 2\nThe customer leaves", Printed);
        Assert.Equal(0, OnTray("ClientTable"));
        Assert.Null(game.currentOrder);
    }

    [Fact]
    public void CheckOrderCountsEachPartOnceAndPricesTheDessert()
    {
        Do("wait 2.2");
        Item drink = Made<Item>("Drink1");
        // The same drink passed twice counts once, giving Match = 2 and 55.
        Assert.Equal(55, Serve(drink, drink, Made<IceCreamForm>("IceCream9")));
        Assert.Contains("Match = 2", Printed);
        Assert.Equal(30, Serve(Made<IceCreamForm>("IceCream3"), Made<FruitIceForm>("ReadyOrange")));
        Assert.Equal(35, Serve(Made<IceCreamForm>("IceCream12")));
        Assert.Equal(30, Serve(Made<FruitIceForm>("ReadyStrawbery")));
        // An empty serve pays nothing, and the newest floating text is red.
        Assert.Equal(0, Serve());
        Assert.Equal(Color.red, Object.FindObjectsOfType<FloatingText>().Last().GetComponent<Text>().color);
    }

    [Fact]
    public void MoodIsKeptWithinItsBoundsWithItsBonus()
    {
        Do("wait 2.2");
        Item drink = Made<Item>("Drink1"), dessert = Made<IceCreamForm>("IceCream9");
        // Good serves pay 55, then 60 once mood is Glad, and 65 by the fifth at Happy. A sixth
        // good serve and one empty serve leave Glad, so the empty serve lowers mood by one step.
        Assert.Equal(55, Serve(drink, dessert));
        Assert.Equal(60, Serve(drink, dessert));
        Assert.Equal("Glad", Mood);
        Serve(drink, dessert);
        Serve(drink, dessert);
        Assert.Equal(65, Serve(drink, dessert));
        Assert.Equal("Happy", Mood);
        Serve(drink, dessert);
        Serve();
        Assert.Equal("Glad", Mood);
    }

    [Fact]
    public void LateOrderCostsMoodAndMoodAtTheFloorLoses()
    {
        // After 320 seconds the order is late, so a correct serve leaves mood at Neutral. Four
        // empty serves then reach Angry, which shows LosePanel, sets the time scale to 0 and
        // prints the "lose" interstitial.
        Do("wait 320");
        Item drink = Made<Item>("Drink1"), dessert = Made<IceCreamForm>("IceCream9");
        Serve(drink, dessert);
        Assert.Equal("Neutral", Mood);
        Assert.False(Shown("LosePanel"));
        for (int i = 0; i < 4; i++)
            Serve();
        Assert.Equal("Angry", Mood);
        Assert.True(Shown("LosePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("GBNHZshow: interstitial \"lose\"", Printed);
    }

    [Fact]
    public void PauseFreezesTheTimerAndResetsTheJoysticks()
    {
        Do("wait 2.2");
        Joystick joystick = Get<Joystick>("Joy1");
        // A stick moved before pausing must read zero after the pause. The frozen timer text must
        // change again within 1.1 seconds of unpausing.
        joystick.stick = Vector3.up;
        Do("GameManager ButtonPause true");
        string timer = TextOf("OrderTimer");
        Do("wait 3");
        Assert.Equal((0f, timer, Vector3.zero), (Time.timeScale, TextOf("OrderTimer"), joystick.stick));
        Do("GameManager ButtonPause false", "wait 1.1");
        Assert.NotEqual(timer, TextOf("OrderTimer"));
    }

    [Fact]
    public void PanelsAnimateOnlyOnAChangeAndTheReopenButtonFollows()
    {
        // Hiding an already hidden help panel plays no animation (state stays null); only a change
        // plays "Open".
        Do("GameManager ShowHelpPanel false");
        Assert.Null(Get<Animator>("HelpPanel").state);
        Do("GameManager ShowHelpPanel true");
        Assert.Equal("Open", Get<Animator>("HelpPanel").state);
        Do("wait 2.2", "GameManager ShowOrderPanel false");
        Assert.True(Shown("ShowOrderButton"));
        Do("GameManager ShowOrderPanel true");
        Assert.Equal("Open", Get<Animator>("OrderPanel").state);
        Assert.False(Shown("ShowOrderButton"));
    }

    [Fact]
    public void RewardedVideoShowsPausedAndMutedThenRewards()
    {
        // After one second only the loading object shows. By 1.6 seconds the video has played at
        // time scale 0 and volume 0, then it pays 100 and restores both to 1.
        Do("RewardButton OnClick", "wait 1");
        Assert.True(Shown("RewardLoading"));
        Assert.DoesNotContain("Heyzap", Printed);
        Do("wait 0.6");
        Assert.Contains("Heyzap: rewarded video plays (time scale 0, volume 0)", Printed);
        Assert.Equal(("100", 1f, 1f), (TextOf("Money"), Time.timeScale, AudioListener.volume));
        Assert.False(Shown("RewardLoading"));
        Assert.False(Shown("RewardLoader(Clone)"));
        // When the viewer skips, money stays "100" and the time scale returns to 1.
        Heyzap.HZIncentivizedAd.viewerSkips = true;
        Do("RewardButton OnClick", "wait 2");
        Assert.Equal(("100", 1f), (TextOf("Money"), Time.timeScale));
    }

    [Fact]
    public void TestObjectsAreHiddenAtStart()
    {
        Assert.False(Shown("TestObject"));
    }
}
