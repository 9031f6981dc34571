/// <summary>
/// What the player can do with the thing looked at: activate it, highlight it, pick it into the hand,
/// drop the held item into it, or use the held item on it.
/// </summary>
public interface IActivatable
{
    bool CanActivate();
    void Activate();
}

public interface ISelectable
{
    void Select(bool selected, int style);
}

public interface IHandable
{
    bool CanPick();
    void Pick(UnityEngine.Transform hand);
    void Drop(IContainer container);
}

public interface IContainer
{
    bool IsFull();
    bool IsAllowedToDrop(Item item);
    void PlaceObject(Item item);
    void RemoveObject(Item item);
}

public interface IUsable
{
    bool CanUse(Item target);
    void Use(Item target);
}
