using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour {

	public string[] texts;


	public float delta=0.5f;

	float nextTime;
	int i;


	Text txt;

	// Use this for initialization
	void Awake () {

		txt = GetComponent<Text>();
		// texts must hold at least one entry, or this index throws.
		txt.text = texts[i];
		nextTime =  Time.unscaledTime + delta;
	}
	
	// Update is called once per frame
	void Update () {

		// Uses unscaled time, so the text keeps cycling while timeScale is 0.
		if (nextTime < Time.unscaledTime)
		{	
			// Wraps to the first text. With 3 texts and delta 0.5, a full cycle takes 1.5 s.
			i=(i+1)%texts.Length;
			txt.text = texts[i];
			nextTime =  Time.unscaledTime + delta;
		}


	}
}
