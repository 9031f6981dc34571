/*
 * Test screen that keeps the loading panel up until two independent loads report in: GBNHZinit's,
 * and GBNCloud's for bookId. It then lists the characters read from the "characters" sheet. Each
 * callback sets its own flag and hides the panel only if the other has already arrived, so the two
 * may come in either order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private Text charText;

    [SerializeField]
    private string bookId;

    private bool adsLoaded;
    private bool balanceLoaded;

    /// <summary>
    /// Row type read through ReadSheet; each entry is printed as name, age and health.
    /// </summary>
    [System.Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;

    }
    void Start()
    {
        charText.text = "Загрузка данных..\n";
    }

    private void OnEnable()
    {
        loadingPanel.SetActive(true);
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        GBNCloud.AddOnLoadListener(OnLoad);
    }

    private void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
        GBNCloud.RemoveOnLoadListener(OnLoad);
    }

    private void OnAdsLoad(bool ok)
    {
        charText.text += !ok ? "Не загружены данные по Crosspromo и Youtube\n" : "Загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded)
        {
            loadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Callbacks for other ids are ignored. The succsess flag only chooses the status text; the
    /// sheet is read either way, and a null result gets its own message.
    /// </summary>
    private void OnLoad(string id, bool succsess)
    {
        if (id == bookId)
        {
            CharInfo[] chars = GBNCloud.ReadSheet<CharInfo>(this.bookId, "characters");
            if (chars != null)
            {
                charText.text += !succsess? "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" : "Облако доступно\nЗагружены данные из <b>облака</b>\n";

                for (int i = 0; i < chars.Length; i++)
                {
                    // Prints one line per character: index, name, age in parentheses, and health
                    // in red rich text.
                    charText.text += i + " - " + chars[i].name + " (" + chars[i].age + ") <color=red>" + chars[i].health + "</color>\n";
                }
            }
            else
            {
                charText.text += !succsess ? "<color=red>Облако недоступно</color>\nДанных в файле нет\n" : "Облако доступно\nДанных нет\n";
            }

            balanceLoaded = true;
            if (adsLoaded)
            {
                loadingPanel.SetActive(false);
            }
        }
    }

    public void Restart()
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        charText.text = "Reward\n";
    }
}
