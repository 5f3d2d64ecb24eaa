/*
 * Loads the next scene in build order after three seconds. TimeScale is reset first because
 * Invoke's delay uses scaled time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
    public float time;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        Invoke ("LoadNextScene", 3f); 
    }

     void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
