/*
 * On first run, chooses the menu language, 0 or 1, from the system language and saves it. It
 * highlights the matching language button. When the language is switched, it rewrites the menu
 * texts from LangsInMenu's tables and sets their font.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyLangSystem : MonoBehaviour
{
    public Font Obelix;

    public static int langNum;

    public Image[] LangButtons;

    public Text[] MenuButtonsTexts;
    public Text[] MenuPricesTexts;

    public void Awake()
    {
        // Russian, Ukrainian or Belarusian system languages give 0 and any other language gives 1;
        // the choice is saved, so later runs skip detection.
        if (!PlayerPrefs.HasKey("langNum"))
        {
            if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                langNum = 0;
                PlayerPrefs.SetInt("langNum", langNum);
            }
            else
            {
                langNum = 1;
                PlayerPrefs.SetInt("langNum", langNum);
            }
            
        }
        else
        {
            langNum = PlayerPrefs.GetInt("langNum");
        }
    }

    void Start()
    {
        // Both buttons get the darker colour first and then the current one is recoloured, so
        // exactly one appears highlighted.
        LangButtons[0].color = new Color32(94, 65, 37, 255);
        LangButtons[1].color = new Color32(94, 65, 37, 255);

        LangButtons[langNum].color = new Color32(238, 171, 109, 255);
    }

    public void SwitchToRus()
    {
        langNum = 0;
        PlayerPrefs.SetInt("langNum", langNum);

        LangButtons[0].color = new Color32(94, 65, 37, 255);
        LangButtons[1].color = new Color32(94, 65, 37, 255);
        LangButtons[langNum].color = new Color32(238, 171, 109, 255);

        LoadLang();
    }

    public void SwitchToEng()
    {
        langNum = 1;
        PlayerPrefs.SetInt("langNum", langNum);

        LangButtons[0].color = new Color32(94, 65, 37, 255);
        LangButtons[1].color = new Color32(94, 65, 37, 255);
        LangButtons[langNum].color = new Color32(238, 171, 109, 255);

        LoadLang();
    }

    /// <summary>
    /// Text i takes entry i of the table row for langNum, so each row needs at least as many
    /// entries as the matching text array.
    /// </summary>
    public void LoadLang()
    {
        for (int i = 0; i < MenuButtonsTexts.Length; i++)
        {
             MenuButtonsTexts[i].text = LangsInMenu.ButtonsTextsInMenu[langNum][i];

            if (MenuButtonsTexts[i].font != Obelix)
            {
                MenuButtonsTexts[i].font = Obelix;
            }
        }

        for (int i = 0; i < MenuPricesTexts.Length; i++)
        {
            MenuPricesTexts[i].text = LangsInMenu.PricesTexts[langNum][i];

            if (MenuPricesTexts[i].font != Obelix)
            {
                MenuPricesTexts[i].font = Obelix;
            }
        }
    }
}
