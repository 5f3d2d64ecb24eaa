/*
 * Retypes the Text component's starting string one letter at a time, with a sound. Start saves the
 * text and adds an AudioSource if none exists. TypeText then clears the field and appends a letter
 * every letterSpeed seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveTextTyper : MonoBehaviour {


    private Text textComp;
    private string whatText;
    public float letterSpeed = 0.05f;

    private AudioSource source;
    public AudioClip clip;

    // Use this for initialization
    void Start () {
        textComp = GetComponent<Text>();
        if (GetComponent<AudioSource>() != null)
        {
            source = GetComponent<AudioSource>();
        }
        else
        {
            gameObject.AddComponent<AudioSource>();
            source = GetComponent<AudioSource>();
        }
        whatText = textComp.text;
        StartCoroutine(TypeText());
    }


    IEnumerator TypeText()
    {
        textComp.text = string.Empty;
        foreach (char letter in whatText.ToCharArray())
        {
            // The clip restarts only after the last one ends, so sounds don't pile up per letter.
            if (!source.isPlaying)
            {
                source.PlayOneShot(clip);
            }
            textComp.text += letter;
            yield return new WaitForSeconds(letterSpeed);
        }
    }
}
