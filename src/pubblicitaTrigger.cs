/*
 * Shows the ads object when a Player-tagged collider enters this trigger.
 */
using UnityEngine;
[System.Serializable]
public class pubblicitaTrigger : MonoBehaviour {
    public GameObject ads;
    public virtual void  OnTriggerEnter ( Collider coll  ){
        if (coll.gameObject.tag == "Player") ads.active=true;
    }
}
