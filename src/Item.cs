using UnityEngine;

/// <summary>
/// Something in the café with a type name ("Drink2", "IceCream9", "ReadyOrange"). It can be picked
/// into the hand and dropped into a container unless it is fixed furniture, and it is highlighted
/// while looked at.
/// </summary>
public class Item : MonoBehaviour, IHandable, ISelectable
{
    [SerializeField]
    private string typeName;
    [SerializeField]
    private bool canPick = true;

    private bool selected;
    private int selectStyle;

    public IContainer CurrentContainer { get; set; }

    public string TypeName
    {
        get
        {
            return typeName;
        }
        protected set
        {
            typeName = value;
        }
    }

    public bool CanPick()
    {
        return canPick;
    }

    public void Pick(Transform hand)
    {
        if (CurrentContainer != null)
        {
            CurrentContainer.RemoveObject(this);
            CurrentContainer = null;
        }
        transform.SetParent(hand, false);
        transform.localPosition = Vector3.zero;
    }

    public void Drop(IContainer container)
    {
        container.PlaceObject(this);
        CurrentContainer = container;
    }

    /// <summary>
    /// Style 1 marks that an action is possible, 0 that the item is only looked at.
    /// </summary>
    public void Select(bool selected, int style)
    {
        if (this.selected == selected && selectStyle == style)
        {
            return;
        }
        this.selected = selected;
        selectStyle = style;
        Debug.Log(selected ? $"{name}: highlight {style}" : $"{name}: no highlight");
    }
}
