/*
 * Loads the scene at build index sceneID on start; Scenes sets out that build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static int sceneID;

    void Start()
    {
        SceneManager.LoadScene(sceneID);
    }
}
