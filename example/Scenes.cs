/*
 * Builds each scene in code. Register puts Menu, Game and TestAds into SceneManager at build
 * indices 0, 1 and 2. Each builder creates objects with Obj and adds components with Add, which
 * writes their fields through Set by reflection, private ones included. Objects passed through
 * Engine.Asset leave the scene and serve as prefabs. Station uses the shared counter to place
 * objects in call order on a unit circle, so the order of the Shop, Tray and Station calls in Game
 * decides where everything stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The game's three scenes in build order, built in code as their scene files would set the objects
/// and their serialized fields. Prefabs are objects kept out of the scene; sprites and clips are
/// named blanks. The café stands on a circle of radius 1 around the camera, 10 degrees a station.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// GetField does not return private fields declared on a base class, even with NonPublic, which
    /// is why Set climbs BaseType itself.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Counts the stations placed so far. Game resets it, so each load of that scene puts the
    /// stations in the same places.
    /// </summary>
    private static int station;

    public static void Register()
    {
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Game", Game);
        SceneManager.AddScene("TestAds", TestAds);
    }

    private static void Menu()
    {
        GameObject loadingPanel = Obj("LoadingPanel");
        Add<LoadingAnim>(Label("LoadingText", loadingPanel, "").gameObject, ("texts", new[] { "Loading", "Loading.", "Loading..", "Loading..." }));
        GameObject location = Obj("Location");
        location.tag = "Location";
        Add<MenuManager>(Obj("MenuManager"), ("loadingPanel", loadingPanel), ("locationPrefab", Engine.Asset(location)), ("musicName", "MenuMusic"));
        Add<GBNHZinit>(Obj("GBNHZinit"));
        Add<LoadingManager>(Obj("LoadingManager"), ("loadingPanel", loadingPanel));
        Add<BtnUrl>(Obj("Policy"));
        Add<BtnUrl>(Obj("GamePage"));
        Add<BtnUrl>(Obj("MoreGames"), ("isMoreGames", true));
        Add<ButtonYouTube>(Obj("YouTube"));
        Add<SceneSwaper>(Obj("SceneSwaper"));
        GameObject oneAudience = Obj("OneAudience");
        Add<OneAudienceUnity>(oneAudience);
        Add<OneAudienceStart>(oneAudience);
        Audio("MenuMusic");
    }

    private static void Game()
    {
        station = 0;
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        GameObject hand = Obj("Hand", camera);
        // The hand is a child of the camera, half a unit below it in the camera's local space.
        hand.transform.localPosition = new Vector3(0, -0.5f, 0);
        Add<PlayerController>(camera, ("handPosition", hand.transform));

        // Each Shop takes two stations, the shop and then its tray. The five drinks use stations 0
        // to 9, the fruit ices 10 to 13, the form 14 and 15, and the ingredients 16 to 25. Counter
        // is 26, at 260 degrees, CounterTray is 27 and ClientTable is 28.
        string[] drinks = { "Drink0", "Drink1", "Drink2", "Drink3", "Drink4" };
        foreach (string drink in drinks)
            Shop<Item>(drink, 10);
        Shop<FruitIceForm>("ReadyOrange", 20);
        Shop<FruitIceForm>("ReadyStrawbery", 20);
        // The form shop starts with three forms at price 5. Each recipe lists every ingredient of
        // its result: IceCream3 needs Cream alone, and IceCream9 needs Cream and Nuts. Shop's
        // extra fields carry the recipes onto the form prefab.
        Shop<IceCreamForm>("IceCreamForm", 5, 3, ("recipes", new List<Recipe> { Recipe("IceCream3", "Cream"),
            Recipe("IceCream6", "Cream", "Chocolate"), Recipe("IceCream9", "Cream", "Nuts"),
            Recipe("IceCream12", "Cream", "Orange"), Recipe("IceCream15", "Cream", "Strawbery") }));
        foreach (string ingredient in new[] { "Cream", "Chocolate", "Nuts", "Orange", "Strawbery" })
            Shop<Ingredient>(ingredient, 5);
        GameObject counter = Station("Counter");
        Tray counterTray = Tray("CounterTray", 3);
        // The counter station itself cannot be picked. Its tray is the one GameManager gets below
        // as its only order table.
        Add<OrderChech>(counter, ("typeName", "Counter"), ("canPick", false), ("tray", counterTray));
        // No allowed types are given, so the client table takes any item into its two places.
        Tray clientTable = Tray("ClientTable", 2);

        GameObject orderPanel = Obj("OrderPanel");
        Add<Animator>(orderPanel);
        Obj("ContainerPanel", orderPanel);
        string[] recipes = { "Form + Cream", "Form + Cream + Chocolate", "Form + Cream + Nuts", "Form + Cream + Orange",
            "Form + Cream + Strawbery", "Orange fruit ice", "Strawbery fruit ice" };
        GameObject helpPanel = Obj("HelpPanel");
        Add<Animator>(helpPanel);
        // Prefabs are taken out of the scene before their components are added, so Engine.Load
        // never wakes them; only their Instantiate copies run.
        GameObject floatingText = Engine.Asset(Obj("FloatingText"));
        Add<Text>(floatingText);
        Add<FloatingText>(floatingText);
        GameObject rewardLoader = Engine.Asset(Obj("RewardLoader"));
        Add<GBNHZshowReward>(rewardLoader);
        GameObject rewardButton = Label("RewardButton", null, "Watch a video for 100").gameObject;
        // The loading label is a hidden child of the button. The listener looks up
        // GameManager.Instance only when onShow fires, and then adds 100 money.
        Add<GBNHZbtnReward>(rewardButton, ("rewardPrefab", rewardLoader), ("loading", Hidden(Label("RewardLoading", rewardButton, "Loading..."))))
            .onShow.AddListener(() => GameManager.Instance.AddMoney(100));
        Add<TestActivator>(Obj("TestActivator"), ("testObjects", new[] { Label("TestObject", null, "Test").gameObject }));
        Add<Tutorial>(Obj("Tutorial"));
        Add<GBNHZshow>(Obj("GBNHZshow"));
        Add<GBNFlurry>(Obj("GBNFlurry"));
        Audio("GameMusic", "Buy", "Denied", "Pick", "Drop");
        // Every object named in these tuples is built before Add runs, because arguments are
        // evaluated first. The labels Recipe0 to Recipe6 are hidden children of OrderPanel, one
        // for each entry of recipes.
        Add<GameManager>(Obj("GameManager"),
            ("buttonShowOrder", Hidden(Label("ShowOrderButton", null, "Order"))),
            ("orderTimerText", Label("OrderTimer", null, "")),
            ("orderPanel", orderPanel.transform),
            ("helpPanel", helpPanel.transform),
            ("helpText", Label("HelpText", helpPanel, "")),
            ("helpImage", Add<Image>(Obj("HelpImage", helpPanel))),
            ("helpButton", Label("HelpButton", null, "?").gameObject),
            ("emptyImage", ImagePrefab("EmptyImage")),
            ("bigImage", ImagePrefab("BigImage")),
            ("smallImage", ImagePrefab("SmallImage")),
            ("IceCreamSprite", new Sprite("IceCream")),
            ("IceCreamNutsSprite", new Sprite("IceCreamNuts")),
            ("IceCreamShokoSprite", new Sprite("IceCreamShoko")),
            ("IceCreamOrangeSprite", new Sprite("IceCreamOrange")),
            ("IceCreamStrawberySprite", new Sprite("IceCreamStrawbery")),
            ("IceStrawberySprite", new Sprite("IceStrawbery")),
            ("IceOrangeSprite", new Sprite("IceOrange")),
            ("drinkSprites", drinks.Select(drink => new Sprite(drink)).ToArray()),
            ("moodImage", Add<Image>(Obj("Mood"))),
            ("moodSprites", new[] { "Angry", "Sad", "Neutral", "Glad", "Happy" }.Select(mood => new Sprite(mood)).ToArray()),
            ("moneyText", Label("Money", null, "")),
            ("floatingTextSpawnpoint", Obj("FloatingTextSpawn").transform),
            ("floatingTextPrefab", floatingText),
            ("buttonHand", Label("HandButton", null, "Hand").gameObject),
            ("buttonUse", Label("UseButton", null, "Use").gameObject),
            ("handableTrayPrefab", Engine.Asset(Obj("HandableTray"))),
            ("orderTables", new[] { counterTray }),
            ("tutorialTexts", new[] { "Wait for the customer's order", "Buy what it needs: look at a shop and press Use",
                "Make the dessert: hold an ingredient and use it on the form", "Serve: put the order on the counter and press Use" }),
            ("tutorialSprites", new[] { new Sprite("Help0"), new Sprite("Help1"), new Sprite("Help2"), new Sprite("Help3") }),
            ("bots", new[] { Add<BotController>(Obj("Bot")) }),
            ("clientTables", new[] { clientTable }),
            ("losePanel", Hidden(Label("LosePanel", null, "You lose"))),
            ("resepiesPanels", recipes.Select((text, i) => Hidden(Label("Recipe" + i, orderPanel, text))).ToArray()),
            ("joy1", Add<Joystick>(Obj("Joy1"))),
            ("joy2", Add<Joystick>(Obj("Joy2"))));
    }

    private static void TestAds()
    {
        GameObject loadingPanel = Obj("LoadingPanel");
        Label("LoadingText", loadingPanel, "Loading...");
        Add<TestAds>(Obj("TestAds"), ("loadingPanel", loadingPanel), ("charText", Label("CharText", null, "")), ("bookId", "balance"));
        Add<GBNCloud>(Obj("GBNCloud"), ("books", new[] { "balance" }));
        Add<GBNHZinit>(Obj("GBNHZinit"));
        Add<SceneSwaper>(Obj("SceneSwaper"));
    }

    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>Adds a component and sets its serialized fields, private ones too, as a scene file does.</summary>
    public static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = g.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    public static void Set(object target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            Type type = target.GetType();
            // Climbs from the runtime type until some class declares the field. A name that no
            // class declares runs into a null BaseType, and the next GetField throws; a value of
            // the wrong type makes SetValue throw.
            while (type.GetField(field, Fields) == null)
                type = type.BaseType;
            type.GetField(field, Fields).SetValue(target, value);
        }
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        return Add<Text>(Obj(name, parent), ("text", text));
    }

    private static GameObject Hidden(Text label)
    {
        // Deactivated during the build, the object is skipped by Engine.Load as a root and by
        // Activate as a child, so it stays asleep until it is shown.
        label.gameObject.SetActive(false);
        return label.gameObject;
    }

    private static GameObject ImagePrefab(string name)
    {
        GameObject prefab = Engine.Asset(Obj(name));
        Add<Image>(prefab);
        return prefab;
    }

    private static void Audio(params string[] clips)
    {
        GameObject g = Obj("AudioManager");
        // The first AudioSource added becomes the sound source and the second the music source.
        // The clips are blanks that AudioManager finds by name.
        Add<AudioManager>(g, ("soundSource", g.AddComponent<AudioSource>()), ("musicSource", g.AddComponent<AudioSource>()),
            ("clips", clips.Select(clip => new AudioClip(clip)).ToArray()));
    }

    /// <summary>The next place on the circle around the camera, with a collider to be looked at.</summary>
    private static GameObject Station(string name)
    {
        GameObject g = Obj(name);
        // Ten degrees a station: station 0 stands at (0, 0, 1), station 9 at (1, 0, 0) and station
        // 18 at (0, 0, -1). Because of the post-increment, the object takes the current count.
        double angle = station++ * Math.PI / 18;
        g.transform.localPosition = new Vector3((float)Math.Sin(angle), 0, (float)Math.Cos(angle));
        Add<SphereCollider>(g, ("radius", 0.1f));
        return g;
    }

    /// <summary>A tray whose places stand one above the other; allowed limits what may be dropped on it.</summary>
    private static Tray Tray(string name, int places, params string[] allowed)
    {
        GameObject g = Station(name);
        // The places are children named name + "Place1", "Place2" and so on, stacked 0.15 apart: a
        // three-place tray has them at heights 0.15, 0.30 and 0.45.
        Transform[] spots = Enumerable.Range(1, places).Select(i => Obj(name + "Place" + i, g).transform).ToArray();
        for (int i = 0; i < places; i++)
            spots[i].localPosition = new Vector3(0, 0.15f * (i + 1), 0);
        // An empty allowed array lets any item be dropped. A shop tray passes its own type, so
        // only that item can go back on it.
        return Add<Tray>(g, ("places", spots), ("allowedTypes", allowed));
    }

    /// <summary>A shop selling items of one type onto its own tray, beside it.</summary>
    private static void Shop<T>(string type, int price, int initialCount = 0, params (string, object)[] fields) where T : Item, new()
    {
        GameObject prefab = Engine.Asset(Obj(type));
        Add<SphereCollider>(prefab, ("radius", 0.05f));
        // The extra fields, such as the form's recipes, are set after typeName. The shop's Station
        // is taken before the tray's, because Tray runs inside the next call's arguments.
        Set(Add<T>(prefab, ("typeName", type)), fields);
        GameObject shop = Station(type + "Shop");
        Add<ShopMini>(shop, ("typeName", type + "Shop"), ("canPick", false), ("prefab", prefab), ("price", price),
            ("priceText", Label(type + "Price", shop, "")), ("tray", Tray(type + "Tray", 3, type)), ("initialCount", initialCount));
    }

    private static Recipe Recipe(string result, params string[] needs)
    {
        // GetUninitializedObject makes a Recipe without running any constructor or field
        // initializer, so its fields hold only what Set writes.
        Recipe recipe = (Recipe)RuntimeHelpers.GetUninitializedObject(typeof(Recipe));
        Set(recipe, ("needIngredients", needs.ToList()), ("resultType", result));
        return recipe;
    }
}
