/*
 * Handles the player's trigger contacts. Entering a book opens the UIScript problem panel and adds
 * one to the collected count; leaving it destroys the book. A baldi-tagged object is swapped for a
 * Resources prefab that plays a random clip.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    UIScript GM;

    bool check;
    GameObject baldi;


	// Use this for initialization
	void Start () {
        GM = FindObjectOfType<UIScript>();
    }
	
	// Update is called once per frame

	void Update ()
    {
		
	}


    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "book")
        {
            // Check blocks a second count while the player is still inside the same book;
            // OnTriggerExit clears it.
            if (check != true)
            {
                GM.ProblemPanel.SetActive(true);
                GM.problems();
                GM.RemaingProps = GM.RemaingProps + 1;
                GM.CollectedProps.text = GM.RemaingProps.ToString();
                check = true;
            }


        }

        else if (col.gameObject.tag == "baldi")
        {
            baldi = Instantiate(Resources.Load("baldi")) as GameObject;
            // Integer Random.Range excludes the max, so this loads baldi1 to baldi3.
            AudioClip clip = (AudioClip)Resources.Load("baldi" + Random.Range(1, 4));
            baldi.gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
            baldi.transform.position = col.gameObject.transform.position;
            Destroy(col.gameObject);

        }

    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "book")
        {
            check = false;

            Destroy(col.gameObject);


        }
    }

}
