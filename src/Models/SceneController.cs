using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Determines if the given scene is the active one
    /// </summary>
    public bool IsCurrentScene(string sceneName) { return SceneManager.GetActiveScene().name == sceneName; }

    /// <summary>
    /// Loads the given scene
    /// </summary>
    public void Load(string sceneName) { SceneManager.LoadScene(sceneName); }
}
