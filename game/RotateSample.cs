/*
 * Spins the object by x, y, z each frame, and stops after four seconds if applystopcheck is set.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

public float x, y, z;
public bool stopcheck;
public bool applystopcheck;


void Start () {
Invoke("stopGameRotation",4f);
}


void Update () {
if(!stopcheck)
transform.Rotate( x, y, z );
}
public void stopGameRotation()
{
    if(applystopcheck){
stopcheck=true;
}
}
}
