/*
 * Pauses the game and shows pannello when the player enters this trigger; Chiudi hides this object
 * and resumes.
 */
using UnityEngine;
[System.Serializable]
public class tutorial : MonoBehaviour {
    public GameObject pannello;
    public virtual void  Chiudi (){
        // Resumes at the saved velocita value as the time scale rather than at 1.
        Time.timeScale = PlayerPrefs.GetFloat("velocita");
        this.gameObject.active=false;
    }
    public virtual void  OnTriggerEnter ( Collider coll  ){
        if (coll.gameObject.tag == "Player") {
            pannello.active=true;
            Time.timeScale=0;
        }
    }
}
