/*
 * Shop counter that fills its tray: a set number of free items at start, then one more per
 * activation when the player can pay the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMini : Item, IActivatable
{
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private int price;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private Tray tray;
    [SerializeField]
    private int initialCount;
    private void Start()
    {
        priceText.text = price.ToString();
        // These initial items skip the price check and payment.
        for (int i = 0; i < initialCount; i++)
        {
            Buy();
        }
    }

    public bool CanActivate()
    {
        // Offered only while the tray has room.
        return !tray.IsFull();
    }

    public void Activate()
    {
        if (GameManager.Money >= price)
        {
            // Subtracting through Money refreshes the money label via "UpdateUI". When money is
            // short, only the "Denied" sound plays.
            GameManager.Money -= price;
            GBNFlurry.Instance.pSetEventStr("Buy Item");
            AudioManager.PlaySound("Buy", 1f);
            Buy();
        }
        else
        {
            AudioManager.PlaySound("Denied", 1f);
        }
    }

    private void Buy()
    {
        Item insItem = Instantiate(prefab).GetComponent<Item>();
        tray.PlaceObject(insItem);
        // The item is given its container reference after it is placed in the tray.
        insItem.CurrentContainer = tray;
    }
}
