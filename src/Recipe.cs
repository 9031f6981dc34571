/*
 * Serializable recipe data: the required ingredient names, cook and burn times, and the type and
 * prefab names for a successful or failed result. IsMatch checks a list of ingredient names
 * against the required ones, and the copy constructor gives each copy its own ingredient list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Recipe
{
    private bool followOrder;

    [SerializeField]
    private List<string> needIngredients;
    [SerializeField]
    private float cookTime;

    [SerializeField]
    private float burnTime;

    [SerializeField]
    private string resultType;
    [SerializeField]
    private string resultPrefabName;

    [SerializeField]
    private string failedType;
    [SerializeField]
    private string failedPrefabName;

    public Recipe(Recipe recipe)
    {
        followOrder = recipe.followOrder;
        // A new list, so editing the copy's ingredients leaves the source recipe untouched.
        needIngredients = new List<string>(recipe.needIngredients);
        cookTime = recipe.cookTime;
        burnTime = recipe.burnTime;
        resultType = recipe.ResultType;
        resultPrefabName = recipe.resultPrefabName;
        failedType = recipe.failedType;
        failedPrefabName = recipe.failedPrefabName;
    }

    public float CookTime
    {
        get
        {
            return cookTime;
        }
    }

    public float BurnTime
    {
        get
        { 
            return burnTime; 
        }
    }
    
    public string ResultType
    {
        get
        {
            return resultType;
        }
    }

    public string ResultPrefabName
    {
        get
        {
            return resultPrefabName;
        }
    }

    public string FailedType
    {
        get
        {
            return failedType;
        }
    }

    public string FailedPrefabName
    {
        get
        {
            return failedPrefabName;
        }
    }

    /// <summary>
    /// Treats both lists as multisets and ignores order. Each needed name removes one equal entry
    /// from a copy of the input, and the match fails on any unmet need or leftover entry. Need [A,
    /// A, B] matches [B, A, A], fails on [A, B] at the second A, and fails on [A, A, B, C] because
    /// C is left over. The caller's list is not changed.
    /// </summary>
    public bool IsMatch(List<string> ingredients)
    {
        List<string> targets = new List<string>(ingredients);
        foreach (var need in needIngredients)
        {
            bool find = false;
            for (int i = 0; i < targets.Count; i++)
            {
                if (need == targets[i])
                {
                    find = true;
                    targets.RemoveAt(i);
                    break;
                }
            }
            if (!find)
            {
                return false;
            }
        }
        if(targets.Count > 0)
        {
            return false;
        }
        return true;
    }
}
