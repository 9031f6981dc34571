/*
 * Opens a YouTube channel page that asks the viewer to confirm subscribing.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {



	public void OpenUrlYouTube ()
	{

		Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID?sub_confirmation=1");

	}

}
