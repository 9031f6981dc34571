using UnityEngine;

/// <summary>
/// An ingredient: held and used on a dessert form that takes it, it goes into the form and is used up.
/// </summary>
public class Ingredient : Item, IUsable
{
    public bool CanUse(Item target)
    {
        IceCreamForm form = target as IceCreamForm;
        return form != null && form.CanAdd(TypeName);
    }

    public void Use(Item target)
    {
        (target as IceCreamForm).Add(TypeName);
        Destroy(gameObject);
        EventManager.TriggerEvent("ItemDestroyed");
    }
}
