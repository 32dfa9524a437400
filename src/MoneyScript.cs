/*
 * Loads the static crystal balance in Awake; each frame shows it as text and spins the crystal 100
 * degrees a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyScript : MonoBehaviour
{
    public static int intCristals;
    public Text intCristalsText;
    public Transform cristal;

    public void Awake()
    {
        intCristals = PlayerPrefs.GetInt("intCristals");
    }

    void Update()
    {
        intCristalsText.text = intCristals.ToString();
        cristal.Rotate(0, 100 * Time.deltaTime, 0);
    }
}
