/*
 * Runs one round of serving: the "MakeOrder" event builds a random Order, fills the order panel
 * with drink and dessert images and starts a countdown coroutine. Serving goes through CheckOrder,
 * which scores the tray against currentOrder, clears the order to end the countdown, sends the
 * first bot away, shifts mood and pays money. Mood and Money are properties whose setters carry
 * side effects: Mood picks the face sprite and pay bonus and calls Lose at the bottom, and Money
 * raises "UpdateUI" so the label refreshes. Other objects reach it through the lazily found
 * Instance and through EventManager event names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GameManager : MonoBehaviour
{
    #region Singleton
    public UnityEngine.UI.Text testText;
    private static GameManager instance;
    /// <summary>
    /// Finds the scene's GameManager on first access and caches it. If none is in the scene, this
    /// returns null.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }
    #endregion

    #region UI
    [SerializeField]
    private GameObject buttonShowOrder;
    [SerializeField]
    private Text orderTimerText;
    [SerializeField]
    private Transform orderPanel;
    [SerializeField]
    private Transform helpPanel;
    [SerializeField]
    private Text helpText;
    [SerializeField]
    private Image helpImage;
    [SerializeField]
    private GameObject helpButton;
    [SerializeField]
    private GameObject emptyImage;
    [SerializeField]
    private GameObject bigImage;
    [SerializeField]
    private GameObject smallImage;
    [SerializeField]
    private Sprite IceCreamSprite;
    [SerializeField]
    private Sprite IceCreamNutsSprite;
    [SerializeField]
    private Sprite IceCreamShokoSprite;
    [SerializeField]
    private Sprite IceCreamOrangeSprite;
    [SerializeField]
    private Sprite IceCreamStrawberySprite;
    [SerializeField]
    private Sprite IceStrawberySprite;
    [SerializeField]
    private Sprite IceOrangeSprite;
    [SerializeField]
    private Sprite[] drinkSprites;
    [SerializeField]
    private Image moodImage;
    [SerializeField]
    private Sprite[] moodSprites;
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private Transform floatingTextSpawnpoint;
    [SerializeField]
    private GameObject floatingTextPrefab;
    [SerializeField]
    private GameObject buttonHand;
    [SerializeField]
    private GameObject buttonUse;
    #endregion

    #region Other
    [SerializeField]
    private GameObject handableTrayPrefab;
    [SerializeField]
    private Tray[] orderTables;
    [SerializeField]
    [Header("Туториал")]
    private string[] tutorialTexts;
    [SerializeField]
    private Sprite[] tutorialSprites;
    [SerializeField]
    [Header("Боты")]
    private BotController[] bots;
    [SerializeField]
    private Tray[] clientTables;
    [SerializeField]
    private GameObject losePanel;
    #endregion
    #region Stats
    /// <summary>
    /// Null while no order is open. CreateOrder sets it and CheckOrder clears it, and OrderTimer,
    /// OrderChech.CanActivate and the show-order button all depend on that null state.
    /// </summary>
    public Order currentOrder;
    private bool orderPanelVisible;
    /// <summary>
    /// Seconds left on the current order, set per dessert in CreateOrder. CheckOrder reads it to
    /// decide whether the order was served late.
    /// </summary>
    private int orderTimer;
    public GameObject[] resepiesPanels;
    private bool helpPanelVisible;
    private int currentBot;
    /// <summary>
    /// Pay adjustment chosen by the Mood setter and added to each non-empty serving in CheckOrder.
    /// </summary>
    private int bonusForMood;
    #region Mood
    private int mood;
    /// <summary>
    /// Each set clamps to -10..10 and picks one of five tiers, so moodSprites needs at least five
    /// entries. For example, -4 gives sprite 1 and a -5 bonus, 3 gives sprite 2 and no bonus, and
    /// 12 is stored as 10 with a +10 bonus. Any set at -10 or below also calls Lose.
    /// </summary>
    private int Mood
    {
        get
        {
            return mood;
        }
        set
        {
            mood = value;
            // Установка для расстроенного
            if (mood <= -10)
            {
                mood = -10;
                moodImage.sprite = moodSprites[0];
                bonusForMood = -10;
                Lose();
            }
            // Установка для грустного
            else if (mood < -3)
            {
                moodImage.sprite = moodSprites[1];
                bonusForMood = -5;
            }
            else if (mood < 4)
            {
                moodImage.sprite = moodSprites[2];
                bonusForMood = 0;
            }
            else if (mood < 10)
            {
                moodImage.sprite = moodSprites[3];
                bonusForMood = 5;
            }
            // Установка для радостного
            else
            {
                mood = 10;
                moodImage.sprite = moodSprites[4];
                bonusForMood = 10;
            }
        }
    }
    #endregion
    #region Money
    private static int money;
    /// <summary>
    /// Static, so the value outlives a scene reload, and Start sets it back to 0. Every set,
    /// including the subtraction in ShopMini, raises "UpdateUI" and refreshes the money label.
    /// </summary>
    public static int Money
    {
        get
        {
            return money;
        }
        set
        {
            money = value;
            EventManager.TriggerEvent("UpdateUI");
        }
    }
    #endregion
    #endregion
    public UnityStandardAssets.CrossPlatformInput.Joystick joy1;
    public UnityStandardAssets.CrossPlatformInput.Joystick joy2;
    private void OnEnable()
    {
        EventManager.StartListening("MakeOrder", CreateOrder);
        EventManager.StartListening("ActionHandShow", ShowHandButton);
        EventManager.StartListening("ActionUseShow", ShowUseButton);
        EventManager.StartListening("ActionHandHide", HideHandButton);
        EventManager.StartListening("ActionUseHide", HideUseButton);
        EventManager.StartListening("UpdateUI", UpdateUi);
        EventManager.StartListening("Lose", Lose);
        // Only the first bot is wired to CheckOrder, and OnDisable unhooks the same handler, so
        // bots must hold at least one entry.
        bots[0].checkOrderEvent += CheckOrder;

    }
    private void OnDisable()
    {
        EventManager.StopListening("MakeOrder", CreateOrder);
        EventManager.StopListening("ActionHandShow", ShowHandButton);
        EventManager.StopListening("ActionUseShow", ShowUseButton);
        EventManager.StopListening("ActionHandHide", HideHandButton);
        EventManager.StopListening("ActionUseHide", HideUseButton);
        EventManager.StopListening("UpdateUI", UpdateUi);
        EventManager.StopListening("Lose", Lose);
        bots[0].checkOrderEvent -= CheckOrder;
    }
    private void Start()
    {
        // This runs after OnEnable, so the "UpdateUI" listener is already registered when Money is
        // set and the label shows 0. Mood = 0 selects the neutral sprite.
        Mood = 0;
        Money = 0;
        // Lose sets the time scale to 0, so each round starts by restoring it to 1.
        Time.timeScale = 1f;
        AudioManager.PlayMusic("GameMusic", 0.5f);

        bots[0].table = clientTables[0];
        currentBot = 0;
        bots[0].Spawn();


        // The tutorial gets its data and UI references before UpdateHelp, so its first step can
        // draw with them.
        Tutorial.Instance.tutorialSprites = tutorialSprites;
        Tutorial.Instance.tutorialTexts = tutorialTexts;
        Tutorial.Instance.helpImage = helpImage;
        Tutorial.Instance.helpText = helpText;
        Tutorial.Instance.currentStep = 0;
        Tutorial.Instance.UpdateHelp("None");
    }

    private void UpdateUi()
    {
        moneyText.text = money.ToString();
    }

    /// <summary>
    /// Handler for "MakeOrder". It hides every recipe panel and shows the one for the rolled
    /// dessert; these indices need at least seven panels, with IceCream6 on panel 1 and IceCream9
    /// on panel 2. The timer is 150 seconds for ready fruit ice and 200 to 300 for the other
    /// desserts.
    /// </summary>
    private void CreateOrder()
    {
        currentOrder = new Order();
        currentOrder.GenerateRandom();
        foreach (var panel in resepiesPanels)
        {
            panel.SetActive(false);
        }
        switch (currentOrder.Cream)
        {
            case "IceCream3":
                resepiesPanels[0].SetActive(true);
                orderTimer = 200;
                break;
            case "IceCream9":
                resepiesPanels[2].SetActive(true);
                orderTimer = 250;
                break;
            case "IceCream6":
                resepiesPanels[1].SetActive(true);
                orderTimer = 250;
                break;
            case "IceCream12":
                resepiesPanels[3].SetActive(true);
                orderTimer = 300;
                break;
            case "IceCream15":
                resepiesPanels[4].SetActive(true);
                orderTimer = 300;
                break;
            case "ReadyOrange":
                resepiesPanels[5].SetActive(true);
                orderTimer = 150;
                break;
            case "ReadyStrawbery":
                resepiesPanels[6].SetActive(true);
                orderTimer = 150;
                break;
            default:
                break;
        }

        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every old image is removed.
        Transform container = orderPanel.Find("ContainerPanel");
        for (int i = 0; i < container.childCount; i++)
        {
            Destroy(container.GetChild(i).gameObject);
        }

        // The container is rebuilt as drink image, empty spacer, dessert image. drinkSprites is
        // indexed by the drink number, 0 to 4.
        GameObject image = Instantiate(bigImage);
        image.GetComponent<Image>().sprite = drinkSprites[currentOrder.drink];
        image.transform.SetParent(container, false);

        image = Instantiate(emptyImage);
        image.transform.SetParent(container, false);

        image = Instantiate(bigImage);
        switch (currentOrder.Cream)
        {
            case "IceCream3":
                image.GetComponent<Image>().sprite = IceCreamSprite;
                break;
            case "IceCream9":
                image.GetComponent<Image>().sprite = IceCreamNutsSprite;
                break;
            case "IceCream6":
                image.GetComponent<Image>().sprite = IceCreamShokoSprite;
                break;
            case "IceCream12":
                image.GetComponent<Image>().sprite = IceCreamOrangeSprite;
                break;
            case "IceCream15":
                image.GetComponent<Image>().sprite = IceCreamStrawberySprite;
                break;
            case "ReadyOrange":
                image.GetComponent<Image>().sprite = IceOrangeSprite;
                break;
            case "ReadyStrawbery":
                image.GetComponent<Image>().sprite = IceStrawberySprite;
                break;
            default:
                break;
        }
        image.transform.SetParent(container, false);

        // Because show is true, this also hides the show-order button.
        ShowOrderPanel(true);
        StartCoroutine(OrderTimer());

        Tutorial.Instance.UpdateHelp("None");
    }

    /// <summary>
    /// Ticks once per scaled second, so it stalls while the game is paused. The first decrement
    /// comes before the first wait, so a 150-second order first shows 149 as "Time: 02:29". The
    /// loop ends on the first tick after CheckOrder nulls currentOrder, then clears the label.
    /// </summary>
    IEnumerator OrderTimer()
    {
        while (currentOrder != null)
        {
            orderTimer--;
            if (orderTimer < 0)
                orderTimer = 0;
            // The last 30 seconds show in red, as does a timer held at 0.
            orderTimerText.color = orderTimer <= 30 ? Color.red : Color.white; 
            orderTimerText.text = $"Time: {orderTimer / 60:00}:{orderTimer % 60:00}";
            yield return new WaitForSeconds(1f);
        }
        orderTimerText.text = string.Empty;
    }

    private void ShowHandButton()
    {
        buttonHand.SetActive(true);
    }
    private void HideHandButton()
    {
        buttonHand.SetActive(false);
    }
    private void ShowUseButton()
    {
        buttonUse.SetActive(true);
    }
    private void HideUseButton()
    {
        buttonUse.SetActive(false);
    }

    #region Buttons
    /// <summary>
    /// The animation plays only on a real change, so repeat calls don't restart it. The show-order
    /// button is visible only while the panel is hidden and an order is open.
    /// </summary>
    public void ShowOrderPanel(bool show)
    {
        if (orderPanelVisible != show)
        {
            orderPanel.GetComponent<Animator>().Play(show ? "Open" : "Close");
            orderPanelVisible = show;
        }

        buttonShowOrder.SetActive(!show && currentOrder != null);
    }

    public void ShowHelpPanel(bool show)
    {
        if (helpPanelVisible != show)
        {
            helpPanel.GetComponent<Animator>().Play(show ? "Open" : "Close");
            helpPanelVisible = show;
        }
    }

    /// <summary>
    /// Both joysticks are reset on each side of the time-scale change. A scale of 0 also halts
    /// OrderTimer, whose wait uses scaled time.
    /// </summary>
    public void ButtonPause(bool pause)
    {
        joy1.ResetJoy();
        joy2.ResetJoy();
        Time.timeScale = (pause ? 0f : 1f);
        joy1.ResetJoy();
        joy2.ResetJoy();
    }

    private IEnumerator Wait(bool pause)
    {
        yield return new WaitForEndOfFrame();
        joy1.ResetJoy();
        joy2.ResetJoy();
        Time.timeScale = (pause ? 0f : 1f);

    }

    #endregion

    #region Money
    /// <summary>
    /// Zero or negative amounts float up as red text. The "Buy" sound plays on every call,
    /// including a zero payment.
    /// </summary>
    public void AddMoney(int amount)
    {
        Money += amount;


        // Spawned as a child of the spawn point, with local position and scale reset so it sits
        // exactly on that point.
        FloatingText floatingText =
            Instantiate(floatingTextPrefab, floatingTextSpawnpoint).GetComponent<FloatingText>();

        floatingText.transform.localPosition = Vector3.zero;
        floatingText.transform.localScale = Vector3.one;
        floatingText.isRed = amount <= 0;
        floatingText.text = amount.ToString();
        

        AudioManager.PlaySound("Buy", 1f);
    }
    #endregion

    #region Player Interact
    public void ButtonHand()
    {
        EventManager.TriggerEvent("HandClicked");
    }

    public void ButtonUse()
    {
        EventManager.TriggerEvent("UseClicked");
    }
    #endregion
    #region Order
    /// <summary>
    /// Expects an open order; OrderChech only activates while currentOrder is set. It counts at
    /// most one drink match and one dessert match, so error is 0 to 2. An item that doesn't fill
    /// the drink slot is tried against the dessert slot.
    /// </summary>
    public void CheckOrder(Item[] items)
    {
        int match = 0;
        bool isEmpty = false;
        bool usedDrink = false;
        bool usedIceCream = false;

        IceCreamForm iceCream = null;
        FruitIceForm fruitIce = null;

        if (items.Length < 1)
        {
            isEmpty = true;
        }

        // iceCream and fruitIce keep the first item of each form on the tray. Pay below is based
        // on those items, whether or not they match the order.
        foreach (var item in items)
        {
            if (iceCream == null)
                iceCream = item as IceCreamForm;
            if (fruitIce == null)
                fruitIce = item as FruitIceForm;

            // Drinks are matched by number: drink 3 matches TypeName "Drink3".
            if (item.TypeName == "Drink" + currentOrder.drink && !usedDrink)
            {
                match++;
                usedDrink = true;
            }
            else if (item.TypeName == currentOrder.Cream && !usedIceCream)
            {
                match++;
                usedIceCream = true;
            }
        }

        int error = 2 - match;
        Debug.Log($"Match = {match}");
        Debug.Log($"Mistakes = {error}");

        // Clearing the order ends the OrderTimer loop and disables OrderChech. It comes before the
        // panel closes, so the reopen button stays hidden once the order is served.
        currentOrder = null;
        bots[0].Leave();
        ShowOrderPanel(false);

        // These are two separate sets, so the tier and Lose check run after each one. From mood 3,
        // served on time with both items right: +1 gives 4, then +1 gives 5, for a bonus of 5.
        // From mood 3, late with two mistakes: -1 gives 2, then -2 gives 0.
        Mood += orderTimer <= 0 ? -1 : 1;
        Mood += error <= 0 ? 1 : -error;

        // Pay is a base of 10, plus a dessert bonus, plus the mood bonus set just above. A correct
        // IceCream9 at mood 5 pays 10 + 45 + 5 = 60. An IceCreamForm on the tray takes precedence
        // over fruit ice, and an empty tray pays 0.
        int moneyAmount = 10;
        if (!isEmpty)
        {
            if (iceCream != null)
            {
                switch (iceCream.TypeName)
                {
                    case "IceCream3":
                        moneyAmount += 20;
                        break;
                    case "IceCream9":
                        moneyAmount += 45;
                        break;
                    case "IceCream6":
                        moneyAmount += 45;
                        break;
                    case "IceCream12":
                        moneyAmount += 25;
                        break;
                    case "IceCream15":
                        moneyAmount += 25;
                        break;
                    default:
                        break;
                }
            }
            else if (fruitIce != null)
            {
                switch (fruitIce.TypeName)
                {
                    case "ReadyOrange":
                        moneyAmount += 20;
                        break;
                    case "ReadyStrawbery":
                        moneyAmount += 20;
                        break;
                    default:
                        break;

                }
            }
            moneyAmount += bonusForMood;
        }
        else
        {
            moneyAmount = 0;
        }

        AddMoney(moneyAmount);
    }
    #endregion

    #region Lose
    /// <summary>
    /// Reached from the Mood setter at -10 and from the "Lose" event. Stopping time also freezes
    /// scaled-time work such as OrderTimer.
    /// </summary>
    private void Lose()
    {
        losePanel.SetActive(true);
        Time.timeScale = 0f;

        GBNHZshow.Instance.Show("lose");
    }
    #endregion

}
