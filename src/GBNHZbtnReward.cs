using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The rewarded-video button: a click starts a GBNHZshowReward loader, and onShow is the reward.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
    public UnityEvent onShow = new UnityEvent();

    [SerializeField]
    private GameObject rewardPrefab;
    [SerializeField]
    private GameObject loading;

    public void OnClick()
    {
        GameObject reward = Instantiate(rewardPrefab);
        reward.GetComponent<GBNHZshowReward>().btn = gameObject;
        loading.SetActive(true);
    }

    public void EndLoading()
    {
        loading.SetActive(false);
    }
}
