/*
 * Prepares the menu: shows the loading panel until the GBNHZinit load callback fires, starts the
 * menu music, restores normal time and spawns a persistent location object once.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private GameObject locationPrefab;

    [SerializeField]
    private string musicName;

    private void OnEnable()
    {
        loadingPanel.SetActive(true);
        GBNHZinit.AddOnLoadListener(OnDataLoaded);
        AudioManager.PlayMusic(musicName, 0.5f);
        Time.timeScale = 1f;
    }

    private void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnDataLoaded);
    }

    private void OnDataLoaded(bool ok)
    {
        // The panel is hidden whether or not the load succeeded.
        loadingPanel.SetActive(false);
    }

    private void Start()
    {
        // The tag check stops a return to the menu from creating a second persistent copy.
        if (GameObject.FindGameObjectWithTag("Location") == null)
        {
            DontDestroyOnLoad(Instantiate(locationPrefab));
        }
    }
}
