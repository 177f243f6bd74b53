/*
 * Each frame, grants or withdraws access to a group of levels based on the total star count saved
 * in PlayerPrefs. The zone flag is written back under zonaBlocchi. Listed objects are toggled
 * directly, or only their Button components when bloccaBottone is set.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class sbloccoLivelli : MonoBehaviour {
    public string zonaBlocchi;
    public int stelleMin;
    public GameObject[] livelliBloccati;
    public GameObject grafica;
    public bool bloccaBottone = false;
    public bool sparisci = false;
    private int k;
    public virtual void  Update () {
        // The flag is recomputed every frame, so it drops back to 0 if the star total falls below
        // stelleMin; e.g. stelleMin 12 with 11 stars writes 0.
        if (PlayerPrefs.GetInt("StelleGioco") >= stelleMin) PlayerPrefs.SetInt(zonaBlocchi, 1); else PlayerPrefs.SetInt(zonaBlocchi, 0);
        if (PlayerPrefs.GetInt(zonaBlocchi) == 1) {
            k = 0;
            for (; k < livelliBloccati.Length; k++) {
                if (bloccaBottone) ((Button) livelliBloccati[k].GetComponent(typeof(Button))).enabled=true;
                else  livelliBloccati[k].active=true;
            }
            // grafica is only hidden here; the locked branch does not show it again.
            if (sparisci) grafica.active=false;
        } else {
            k = 0;
            for (; k < livelliBloccati.Length; k++) {
                if (bloccaBottone) ((Button) livelliBloccati[k].GetComponent(typeof(Button))).enabled=false;
                else  livelliBloccati[k].active=false;
            }
        }
    }
}
