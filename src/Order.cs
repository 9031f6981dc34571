/*
 * Holds one randomly rolled order: a drink number and a dessert type name, which GameManager
 * compares against the TypeName of served items.
 */
using UnityEngine;

public class Order
{
    public int drink;
    public string Cream;

    public Order()
    {
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so drink is 0 to 4 and the switch
    /// gets 0 to 6. Each of the seven dessert names is equally likely, and they must match item
    /// TypeNames exactly.
    /// </summary>
    public void GenerateRandom()
    {
        drink = Random.Range(0, 5);
        switch (Random.Range(0, 7))
        {
            case 0:
                Cream = "IceCream3";
                break;
            case 1:
                Cream = "IceCream9";
                break;
            case 2:
                Cream = "IceCream6";
                break;
            case 3:
                Cream = "IceCream12";
                break;
            case 4:
                Cream = "IceCream15";
                break;
            case 5:
                Cream = "ReadyOrange";
                break;
            case 6:
                Cream = "ReadyStrawbery";
                break;
            default:
                break;
        }
    }

    private string RandomizeSauce()
    {
        int roll = Random.Range(0, 100);
        if (roll < 66)
        {
            if (roll < 33)
            {
                return "Mustard";
            }
            else
            {
                return "Mayonnaise";
            }
        }
        else
        {
            return "Kepchuk";
        }
    }
}
