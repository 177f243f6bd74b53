/*
 * Plays the ponte animation when a cassa-tagged collider enters this trigger.
 */
using UnityEngine;
[System.Serializable]
public class pulsante : MonoBehaviour {
    public Animation ponte;
    public virtual void  OnTriggerEnter ( Collider coll  ){
        if (coll.tag == "cassa") ponte.Play();
    }
    public virtual void  Update () {
    }
}
