/*
 * Deactivates every listed object when the scene starts.
 */
using UnityEngine;

public class TestActivator : MonoBehaviour
{
    [SerializeField]
    private GameObject[] testObjects;
    private void Start()
    {
        foreach (var testObject in testObjects)
        {
            testObject.SetActive(false);
        }
    }
}
