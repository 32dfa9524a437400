/*
 * After a one-second wait from Start, starts the clip named "arcadeBut" on every Animation in
 * anims.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuButtonsAnimations : MonoBehaviour
{
    public Animation[] anims;

    void Start()
    {
        StartCoroutine(startAnim());
    }

    IEnumerator startAnim()
    {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].Play("arcadeBut");
        }
    }

}
