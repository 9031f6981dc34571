/*
 * Initializes the OneAudience Android library by calling its Java manager's static init method
 * with the key.
 */
using UnityEngine;

public class OneAudienceUnity : MonoBehaviour
{
   public void init(string appkey)
    {
        AndroidJavaClass cls = new AndroidJavaClass("com.oneaudience.unity.OneAudienceUnityManager");
        cls.CallStatic("init", appkey);
			
	}
}
