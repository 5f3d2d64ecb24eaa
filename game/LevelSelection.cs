/*
 * Unlocks level buttons from the saved LockLevels value and starts delayed scene loads. Awake
 * unlocks buttons up to the stored index. Play and back each show the loading screen, then a
 * coroutine waits three seconds and loads GamePlay or MainMenu by name. The chosen level reaches
 * GamePlay only through the CurrentLevel pref.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class LevelSelection : MonoBehaviour {


    int unlockLevels;
    public GameObject[] Buttons;

    AsyncOperation ao;


    //LoadingScreen Variables ----------------------------------------------------------
    public GameObject loadingScreenBG;
    public Image fillImage;

    void Awake()
    {
        Time.timeScale = 1f;
        unlockLevels = PlayerPrefs.GetInt("LockLevels");
        // Clamps to the last index so the loop stays inside the array: with 5 buttons and a stored
        // 9, indexes 0 to 4 unlock.
        if (unlockLevels >= Buttons.Length)     //check if Unlock levels is out of range of the buttons
        {
            unlockLevels = Buttons.Length - 1;
        }
        // With no saved value GetInt returns 0, so only the first button unlocks. Child 0 of each
        // unlocked button is hidden.
        for (int i = 0; i <= unlockLevels; i++)
        {
            Buttons[i].gameObject.GetComponent<Button>().interactable = true;

            Buttons[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }

    }

	void Start ()
    {
	}
	
    public void BckBtn()
    {
        loadingScreenBG.SetActive(true);
        StartCoroutine(back_Button());
        AdsManager.instance.ShowInterstitial();
    }
    IEnumerator back_Button()
    {
        // WaitForSeconds counts scaled time, which is why timeScale is set to 1 around these
        // waits; at 0 the load would never start.
        yield return new WaitForSeconds(3.0f);
        var asyn = SceneManager.LoadSceneAsync("MainMenu");
        yield return asyn;
    }

    IEnumerator Play_Button()
    {
        yield return new WaitForSeconds(3.0f);
        var asyn = SceneManager.LoadSceneAsync("GamePlay");
        yield return asyn;
    }
    public void LoadTheLevel1932(int a)
    {
        loadingScreenBG.gameObject.SetActive(true);

        PlayerPrefs.SetInt("CurrentLevel", a);
        StartCoroutine(Play_Button());
        print("i am playin");

        Time.timeScale = 1f;
       

    }
    IEnumerator LoadLevelWithRealProgressBar(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            if (ao.progress == 0.9f)
            {
                fillImage.fillAmount = 1f;
            }
            yield return null;
        }
    }
}
