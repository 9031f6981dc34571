using System.Collections;
using UnityEngine;

/// <summary>
/// A customer: it walks in, sits at its table and orders, is served when the table is full, and
/// after leaving another customer comes.
/// </summary>
public class BotController : MonoBehaviour
{
    public Tray table;
    public event System.Action<Item[]> checkOrderEvent;

    [SerializeField]
    private float walkTime = 2f;
    [SerializeField]
    private float returnTime = 3f;
    private bool seated;

    public void Spawn()
    {
        Debug.Log("A customer comes in");
        StartCoroutine(Come());
    }

    public void Leave()
    {
        seated = false;
        Debug.Log("The customer leaves");
        StartCoroutine(Return());
    }

    private IEnumerator Come()
    {
        yield return new WaitForSeconds(walkTime);
        seated = true;
        EventManager.TriggerEvent("MakeOrder");
    }

    private IEnumerator Return()
    {
        yield return new WaitForSeconds(returnTime);
        Spawn();
    }

    private void Update()
    {
        // A full table is the served order.
        if (seated && table.IsFull())
        {
            checkOrderEvent?.Invoke(table.items.ToArray());
            table.RemoveAll();
        }
    }
}
