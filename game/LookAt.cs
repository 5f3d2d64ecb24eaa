/*
 * Turns this object every frame to face PlayerEye, which is found once at start.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {


public Transform target;
// Use this for initialization
	void Start () {
        target = GameObject.Find("PlayerEye").gameObject.transform;
        }

void Update() {

transform.LookAt(target);

}
}
