using UnityEngine;

public class destroy : MonoBehaviour {
    public float Time;
    // Use this for initialization
    void Start () {
        // Schedules this object's own removal Time seconds after it starts.
        destroyBaldi(Time);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void destroyBaldi(float _time)
    {
        Destroy(gameObject, _time);
    }
}
