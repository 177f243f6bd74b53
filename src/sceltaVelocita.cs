/*
 * Lets the player choose among three game speeds stored as the float pref velocita. Each frame it
 * enables or disables the normal and fast choices depending on the saved star total, with 18 stars
 * for normal and 100 for fast. It then shows the indicator objects for whichever speed is saved.
 * In each group, element 3 carries the Button, and elements 0 to 2 are the visuals toggled per
 * state. Lento, Normale and Veloce are button handlers that save a choice only when it is
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class sceltaVelocita : MonoBehaviour {
    public float lento;
    public float normale;
    public float veloce;
    public float velocita;
    public GameObject[] velNorm;
    public GameObject[] velVel;
    public GameObject[] velLen;
    public bool normalTime = true;
    public virtual void Start () {
        velocita = PlayerPrefs.GetFloat("velocita");
        // A missing key reads as 0, so the first run stores lento; the velocita field itself stays
        // 0 until Update reads it again.
        if (velocita == 0) PlayerPrefs.SetFloat("velocita", lento);
    }
    public virtual void  Update () {
        // These only disable the buttons; re-enabling them happens inside the lento branch, so a
        // button unlocks once lento is selected.
        if (PlayerPrefs.GetInt("StelleGioco") < 18) ((Button) velNorm[3].GetComponent(typeof(Button))).enabled=false;
        if (PlayerPrefs.GetInt("StelleGioco") < 100) ((Button) velVel[3].GetComponent(typeof(Button))).enabled=false;
        velocita = PlayerPrefs.GetFloat("velocita");
        // Exact float equality is used, so a saved value matching none of the three fields leaves
        // every indicator as it was.
        if (PlayerPrefs.GetFloat("velocita") == lento) {
            velLen[0].active=true;
            velLen[1].active=false;
            // The normal and fast visuals change only when their star threshold is met; e.g. with
            // 50 stars, only the normal group is updated.
            if (PlayerPrefs.GetInt("StelleGioco") >= 18) {
                velNorm[0].active=false;
                velNorm[1].active=true;
                velNorm[2].active=false;
                ((Button) velNorm[3].GetComponent(typeof(Button))).enabled=true;
            }
            if (PlayerPrefs.GetInt("StelleGioco") >= 100) {
                velVel[0].active=false;
                velVel[1].active=true;
                velVel[2].active=false;
                ((Button) velVel[3].GetComponent(typeof(Button))).enabled=true;
            }
        } else if (PlayerPrefs.GetFloat("velocita") == normale) {
            velLen[0].active=false;
            velLen[1].active=true;
            velNorm[1].active=false;
            velNorm[0].active=true;
            velNorm[2].active=false;
            if (PlayerPrefs.GetInt("StelleGioco") >= 100) {
                velVel[0].active=false;
                velVel[1].active=true;
                velVel[2].active=false;
            }
        } else if (PlayerPrefs.GetFloat("velocita") == veloce) {
            velLen[1].active=true;
            velLen[0].active=false;
            velNorm[0].active=false;
            velNorm[1].active=true;
            velNorm[2].active=false;
            velVel[1].active=false;
            velVel[0].active=true;
            velVel[2].active=false;
        }
        // When normalTime is set, the time scale is forced back to 1 every frame, whatever speed
        // is chosen.
        if (normalTime) Time.timeScale=1;
    }
    public virtual void  Lento (){
        PlayerPrefs.SetFloat("velocita", lento);
    }
    public virtual void  Normale (){
        // A locked choice saves nothing and only switches the normal group's visuals to element 0.
        if (PlayerPrefs.GetInt("StelleGioco") >= 18) PlayerPrefs.SetFloat("velocita", normale); else {
            velNorm[0].active=true;
            velNorm[1].active=false;
            velNorm[2].active=false;
        }
    }
    public virtual void  Veloce (){
        if (PlayerPrefs.GetInt("StelleGioco") >= 100) PlayerPrefs.SetFloat("velocita", veloce); else {
            velVel[0].active=true;
            velVel[1].active=false;
            velVel[2].active=false;
        }
    }
}
