/*
 * Runs the main menu. It mirrors the global AudioListener volume in two icons and shows the banner
 * on entry. Play shows an interstitial and the loading overlay, then loads LevelSelection after
 * three seconds. Escape or Exit quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class main_menu_script : MonoBehaviour
{
    public GameObject SoundON, SoundOFF, Loading;


    void Start()
    {

        // The icons show whether AudioListener.volume was left muted.
        SoundON.SetActive(AudioListener.volume != 0);
        SoundOFF.SetActive(AudioListener.volume == 0);
        // AdsManager.instance is set in AdsManager.Awake, so an AdsManager must already exist
        // here.
        AdsManager.instance.ShowBanner();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void play()
    {
        AdsManager.instance.ShowInterstitial();
        Loading.SetActive(true);
        StartCoroutine(Play_Button());
        print("i am playin");

        // The three-second wait counts scaled time and would stall at timeScale 0.
        Time.timeScale = 1f;

    }
    IEnumerator Play_Button()
    {
        yield return new WaitForSeconds(3.0f);
        var asyn = SceneManager.LoadSceneAsync("LevelSelection");
        yield return asyn;
    }
    public void RateUS()
    {
        Application.OpenURL(System.String.Empty);
    }
    public void more()
    {
        Application.OpenURL(System.String.Empty);
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Turns sound back on by showing the ON icon and setting the global volume to 1. SoundOn does
    /// the reverse and mutes.
    /// </summary>
    public void SoundOFfBtn()
    {
        SoundOFF.SetActive(false);
        SoundON.SetActive(true);
        AudioListener.volume = 1;
    }
    public void SoundOn()
    {
        SoundOFF.SetActive(true);
        SoundON.SetActive(false);
        AudioListener.volume = 0;
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL(System.String.Empty);
    }
}
