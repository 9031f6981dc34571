using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A surface with a set number of places. Items stand on the places in order; allowedTypes, when
/// not empty, limits what the player may drop on it.
/// </summary>
public class Tray : MonoBehaviour, IContainer
{
    public List<Item> items = new List<Item>();
    [SerializeField]
    private Transform[] places;
    [SerializeField]
    private string[] allowedTypes = new string[0];

    public bool IsFull()
    {
        return items.Count >= places.Length;
    }

    public bool IsAllowedToDrop(Item item)
    {
        return item != null && (allowedTypes.Length == 0 || System.Array.IndexOf(allowedTypes, item.TypeName) >= 0);
    }

    public void PlaceObject(Item item)
    {
        items.Add(item);
        Arrange();
    }

    public void RemoveObject(Item item)
    {
        items.Remove(item);
        Arrange();
    }

    public void RemoveAll()
    {
        foreach (var item in items)
        {
            Destroy(item.gameObject);
        }
        items.Clear();
    }

    private void Arrange()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].transform.SetParent(places[i], false);
            items[i].transform.localPosition = Vector3.zero;
        }
    }
}
