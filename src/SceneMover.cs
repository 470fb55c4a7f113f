/*
 * Loads a scene on request: MoveToScene hands the name straight to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMover : MonoBehaviour
{
    public void MoveToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
