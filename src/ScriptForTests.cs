/*
 * Test hook that loads the scene at build index 1, logging before and after the call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptForTests : MonoBehaviour
{
    public void GoToScene()
    {
        Debug.LogWarning("Start load scene");
        SceneManager.LoadScene(1);
        Debug.LogWarning("After load scene");
    }
}
