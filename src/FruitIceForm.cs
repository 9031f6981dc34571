/// <summary>
/// Ready fruit ice ("ReadyOrange", "ReadyStrawbery"), sold ready at a shop.
/// </summary>
public class FruitIceForm : Item
{
}
