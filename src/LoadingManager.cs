/*
 * Starts an asynchronous scene load by name and shows the loading panel, if one is assigned, while
 * it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    private static LoadingManager _instance;
    /// <summary>
    /// Found lazily and cached. OnDestroy clears the cache, so the next access after a scene change
    /// searches again instead of holding a destroyed object.
    /// </summary>
    public static LoadingManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LoadingManager>();
            }
            return _instance;
        }
    }
    private void OnDestroy()
    {
        _instance = null;
    }

    [SerializeField]
    private GameObject loadingPanel;

    public void LoadSceneAsync(string name)
    {
        SceneManager.LoadSceneAsync(name);
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }
    }
}
