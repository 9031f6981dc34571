/*
 * Serving point: while an order is open, activating it passes the tray's items to
 * GameManager.CheckOrder and then empties the tray.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderChech : Item, IActivatable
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

    public bool CanActivate()
    {
        return !(GameManager.Instance.currentOrder == null);
    }

    public void Activate()
    {
        // The items are copied to an array before RemoveAll, so scoring sees what was on the tray.
        GameManager.Instance.CheckOrder(tray.items.ToArray());
        tray.RemoveAll();
    }

    private void Buy()
    {
        Item insItem = Instantiate(prefab).GetComponent<Item>();
        tray.PlaceObject(insItem);
        insItem.CurrentContainer = tray;
    }
}
