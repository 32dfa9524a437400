/*
 * In Awake, fills the static ArcadeTexts table, with Russian at index 0 and English at index 1,
 * selected by MyLangSystem.langNum. It then writes entries from 6 onward into the assigned Text
 * fields. Other scripts read entries 3 and 4 directly, so they depend on this Awake having run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeLangSystem : MonoBehaviour
{
    public Text[] texts;
    public static string[][] ArcadeTexts = new string[2][];

    string[] RusWords =
    {
        "Вау!Вы так быстры!", "Вы получили бонус!!!", "Вы получили броню!!!", "у вас осталось kickbonus'ов: ", "не трогайте экран,чтобы заработать!", "",
        "опасно!", "броня", "игра приостановлена...", "Счет:", "Продолжить", "Заново", "Меню", "Вы заработали:", "Удвоить Х2", "Продолжить"
    };
    string[] EngWords =
    {
        "WOW! You're so fast!", "You got a bonus!!!", "You got an armor!!!", "you have kickbonuses: ", "don't touch for earn!", "",
        "danger!", "Armor", "GAME PAUSED...", "Score:", "Continue", "Restart", "Menu", "you earned:", "Collect X2", "Continue"
    };

    private void Awake()
    {
        ArcadeTexts[0] = RusWords;
        ArcadeTexts[1] = EngWords;

        // texts[i] takes word i + 6, so with 16 words there can be at most 10 Text fields.
        for(int i = 0; i < texts.Length; i++)
        {
            texts[i].text = ArcadeTexts[MyLangSystem.langNum][i + 6];
        }
    }
}
