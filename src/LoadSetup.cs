/*
 * Loads the "Setup" scene additively when this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSetup : MonoBehaviour {

    void Start()
    {
        SceneManager.LoadScene("Setup",LoadSceneMode.Additive);
    }
    void Update()
    {
    }
}
