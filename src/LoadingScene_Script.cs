using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's one script: every button that leaves a scene sets SceneToLoad and loads
/// this scene, which then loads that one.
/// </summary>
public class LoadingScene_Script : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(StaticVariable.SceneToLoad);
    }
}
