using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An amount that floats up from where it is spawned and disappears.
/// </summary>
public class FloatingText : MonoBehaviour
{
    [SerializeField]
    private float speed = 0.5f;
    [SerializeField]
    private float lifeTime = 1f;

    public string text
    {
        set
        {
            GetComponent<Text>().text = value;
        }
    }

    public bool isRed
    {
        set
        {
            GetComponent<Text>().color = value ? Color.red : Color.white;
        }
    }

    private void Update()
    {
        transform.localPosition += Vector3.up * speed * Time.deltaTime;
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
