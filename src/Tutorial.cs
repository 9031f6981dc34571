using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help panel's tutorial: GameManager hands it the steps, and each update shows the current
/// step and moves on to the next, keeping the last one.
/// </summary>
public class Tutorial : MonoBehaviour
{
    private static Tutorial instance;
    public static Tutorial Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Tutorial>();
            }
            return instance;
        }
    }

    public string[] tutorialTexts;
    public Sprite[] tutorialSprites;
    public Text helpText;
    public Image helpImage;
    public int currentStep;

    public void UpdateHelp(string action)
    {
        helpText.text = tutorialTexts[currentStep];
        helpImage.sprite = tutorialSprites[currentStep];
        if (currentStep < tutorialTexts.Length - 1)
        {
            currentStep++;
        }
    }
}
