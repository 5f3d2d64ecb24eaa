/*
 * Once no object carries whatTag, shows the success dialog through the GamePlay object's UIScript
 * and freezes time. The emylist field is refreshed every frame, while the count only runs on a
 * timer.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public string whatTag;
    float time;
    bool check;
    public GameObject[] emylist;
    void Start()
    {
        time = 1f;
        check = false;
    }
    void Update()
    {
        emylist = GameObject.FindGameObjectsWithTag(whatTag);
        time -= Time.deltaTime;
        // Time starts at 1 and the test fires below 0.1, so it checks about every 0.9 seconds of
        // scaled time; check stops it from firing again.
        if (time < 0.1f && !check)
        {
            time = 1f;
            if (GameObject.FindGameObjectsWithTag(whatTag).Length < 1)
            {
                check = true;
                GameObject.FindGameObjectWithTag("GamePlay").GetComponent<UIScript>().Dia_Success();
                Time.timeScale = 0f;

            }

        }

    }
}
