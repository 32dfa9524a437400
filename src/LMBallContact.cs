/*
 * Decides the balloon's fate from what it touches: a checkpoint records its index in the level's
 * Checkpoints and shows a notice, a star adds one to this level's count and is destroyed, the
 * finish stops movement and starts the win panel, and needles, fireballs, saws and birds call
 * Lose.
 */
using UnityEngine;
using UnityEngine.UI;

public class LMBallContact : MonoBehaviour
{
    public static int lastCheckPointNum;
    public Text checkpointText;
    public WinScript winScript;

    void Start()
    {
        lastCheckPointNum = -1;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Checkpoint")
        {
            // IndexOf gives -1 for a checkpoint not in the array, the same value Start sets.
            lastCheckPointNum = System.Array.IndexOf(GameObject.FindGameObjectWithTag("Level").GetComponent<LevelBounds>().Checkpoints, other.gameObject);
            checkpointText.gameObject.SetActive(true);
        }
        if (other.gameObject.tag == "Star")
        {
            StarsManager.LevelsStarsCount[LevelSystem.LevelNum]++;
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Finish")
        {
            LMBallController.CanMove = 0;
            AddPropeller.showLevel = false;
            winScript.StartCoroutine(winScript.ShowWinPanel());
        }
        if (other.gameObject.tag == "NeedleEdge" || other.gameObject.tag == "FireBall")
        {
            Lose();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Saw" || collision.gameObject.tag == "Bird")
        {
            Lose();
        }
    }

    public void Lose()
    {
        LMBallController.CanMove = 0;
        LMCameraMove.gameStarted = false;
        AddPropeller.showLevel = false;
        // The lose coroutine runs on the main camera's LMLoseScript, so deactivating the balloon
        // on the next line does not stop it.
        Camera.main.GetComponent<LMLoseScript>().StartCoroutine(Camera.main.GetComponent<LMLoseScript>().showLosePan());
        gameObject.SetActive(false);
    }
}
