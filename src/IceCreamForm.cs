using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dessert form. It takes in the ingredients used on it, and its type becomes the result of the
/// recipe that they match.
/// </summary>
public class IceCreamForm : Item
{
    [SerializeField]
    private List<Recipe> recipes;

    private List<string> ingredients = new List<string>();

    /// <summary>
    /// An ingredient is taken only when, added to those already in, it matches one of the recipes.
    /// </summary>
    public bool CanAdd(string ingredient)
    {
        return Match(ingredient) != null;
    }

    public void Add(string ingredient)
    {
        TypeName = Match(ingredient).ResultType;
        ingredients.Add(ingredient);
    }

    private Recipe Match(string ingredient)
    {
        List<string> next = new List<string>(ingredients);
        next.Add(ingredient);
        return recipes.Find(recipe => recipe.IsMatch(next));
    }
}
