/*
 * Passes appKey to the OneAudience SDK at start, through the scene object named OneAudience.
 */
using UnityEngine;

public class OneAudienceStart : MonoBehaviour
{
    
    public string appKey = "Your-App-KEY";

    // Use this for initialization
    void Start()
    {
        OneAudienceUnity unity = GameObject.Find("OneAudience").GetComponent<OneAudienceUnity>();
			unity.init(appKey);
        }
}
