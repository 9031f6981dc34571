// Stand-ins for the publisher's wrappers of services this machine can't reach: GBNHZinit (ad and
// cross-promo start-up), GBNHZshow (interstitials), GBNFlurry (analytics) and GBNCloud (cloud
// spreadsheets). Nothing is online here: promo data and cloud books report that they did not load,
// interstitials and events are printed, and sheets are read from the book's local file.
using System;
using System.Collections;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    public string urlPolicy = "";
    private static event Action<bool> onLoad;

    public static void AddOnLoadListener(Action<bool> listener)
    {
        onLoad += listener;
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        onLoad -= listener;
    }

    public static string GetUrlPolicy()
    {
        GBNHZinit init = FindObjectOfType<GBNHZinit>();
        return init == null ? "" : init.urlPolicy;
    }

    /// <summary>The promo request fails after a second.</summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        onLoad?.Invoke(false);
    }
}

public class GBNHZshow : MonoBehaviour
{
    public static GBNHZshow Instance
    {
        get { return FindObjectOfType<GBNHZshow>(); }
    }

    public void Show(string tag)
    {
        Console.WriteLine($"GBNHZshow: interstitial \"{tag}\"");
    }
}

public class GBNFlurry : MonoBehaviour
{
    public static GBNFlurry Instance
    {
        get { return FindObjectOfType<GBNFlurry>(); }
    }

    public void pSetEventStr(string eventName)
    {
        Console.WriteLine($"GBNFlurry: event \"{eventName}\"");
    }
}

public class GBNCloud : MonoBehaviour
{
    public string[] books;
    private static event Action<string, bool> onLoad;

    public static void AddOnLoadListener(Action<string, bool> listener)
    {
        onLoad += listener;
    }

    public static void RemoveOnLoadListener(Action<string, bool> listener)
    {
        onLoad -= listener;
    }

    /// <summary>The cloud request fails after two seconds; each book then stands on its local file.</summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        foreach (string book in books)
            onLoad?.Invoke(book, false);
    }

    /// <summary>The sheet's rows from Resources/{bookId}.json, or null when it has none.</summary>
    public static T[] ReadSheet<T>(string bookId, string sheet)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", bookId + ".json");
        if (!File.Exists(path))
            return null;
        using JsonDocument book = JsonDocument.Parse(File.ReadAllText(path));
        if (!book.RootElement.TryGetProperty(sheet, out JsonElement rows) || rows.GetArrayLength() == 0)
            return null;
        return rows.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });
    }
}
