/*
 * Fetches a Heyzap incentivized video as soon as the object wakes, then polls for it until it can
 * be shown or time runs out. Either way it ends GBNHZbtnReward's loading state and destroys
 * itself. The listener set in Start pauses time and audio while the ad shows, and fires the
 * button's onShow when the video completes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Heyzap;


/// <summary>
/// The script for showing REWARD video with Heyzaps
/// </summary>
public class GBNHZshowReward : MonoBehaviour
{	

	public GameObject btn;
	public int  rewardType;

	bool isPause = false;	
	float t;
	/// <summary>
	/// Polling starts once under 2 seconds remain, so with 3.5 the first availability check comes
	/// about 1.5 seconds after Fetch.
	/// </summary>
	float loadtime = 3.5f;
	float updatetime = 10000f;


	void Awake()
	{		
		loadtime=3.5f;
		updatetime=10000f;
		ShowReward();
	}

	void GetReward()
	{		
		btn.GetComponent<GBNHZbtnReward>().onShow.Invoke();		
		if(rewardType==0)
		{
		}
		else
		if(rewardType==1)
		{
		}		
	}


	IEnumerator WaitForJoy () 
	{
		GameManager.Instance.joy1.gameObject.SetActive(false);
		GameManager.Instance.joy2.gameObject.SetActive(false);
		
		yield return new WaitForEndOfFrame();

		GameManager.Instance.joy1.gameObject.SetActive(true);
		GameManager.Instance.joy2.gameObject.SetActive(true);
	}


	void Start ()
	{		
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {

		

			if (adState.Equals("show"))
			{	
				PauseOn();

				GameManager.Instance.joy1.ResetJoy();
				GameManager.Instance.joy2.ResetJoy();		
			}
			if (adState.Equals("hide"))
			{

				PauseOff();

				GameManager.Instance.joy1.ResetJoy();
				GameManager.Instance.joy2.ResetJoy();

			}
			// Only a video watched to its end gives the reward; a closed or skipped one does not.
			if (adState.Equals("incentivized_result_complete"))
			{
				GetReward();
			}
			if (adState.Equals("click"))
			{

			}
			if (adState.Equals("failed"))
			{

			}
			if (adState.Equals("available"))
			{

			}
			if (adState.Equals("fetch_failed"))
			{

			}
			if (adState.Equals("audio_starting"))
			{

			}
			if (adState.Equals("audio_finished"))
			{

			}
		};
		
		HZIncentivizedAd.SetDisplayListener(listener);

	}

	/// <summary>
	/// Records whether the game was already paused, so that PauseOff restores that state instead of
	/// resuming.
	/// </summary>
	void PauseOn()
	{
		if(Time.timeScale==0)
		{
			isPause = true;
		}

		Time.timeScale = 0;
		AudioListener.volume = 0f;
	}

	/// <summary>
	/// Volume always returns to 1, not to whatever level it had before the ad.
	/// </summary>
	void PauseOff()
	{
		Time.timeScale = 1;

		if(isPause)
		{	
			Time.timeScale = 0;
			isPause = false;			

		}

		AudioListener.volume = 1f;
	}

	public void ShowReward ()
	{
		
		t = loadtime;
		HZIncentivizedAd.Fetch();
		
	}

	void Update()
	{
		// Unscaled time keeps the countdown running even while Time.timeScale is 0.
		t-= Time.unscaledDeltaTime;	

		if(t<2)
		{
	
		// Timeout: no ad arrived within loadtime, so loading ends with nothing shown.
		if(t<0)
		{
			
		btn.GetComponent<GBNHZbtnReward>().EndLoading();
		Destroy(this.gameObject);		
		return;

		}

		if(HZIncentivizedAd.IsAvailable()) 
		{	

			t = updatetime;

			HZIncentivizedAd.Show();
			btn.GetComponent<GBNHZbtnReward>().EndLoading();
			Destroy(this.gameObject);

		}

		}

	}



}
