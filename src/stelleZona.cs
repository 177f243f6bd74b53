/*
 * Each frame, reads the three star flags named in varStelle from PlayerPrefs and shows each
 * matching image whose flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class stelleZona : MonoBehaviour {
    public string[] varStelle;
    public int[] stelle;
    public GameObject[] imgStelle;
    public virtual void Start () {
    }
    public virtual void  Update () {
        stelle[0] = PlayerPrefs.GetInt(varStelle[0]);
        stelle[1] = PlayerPrefs.GetInt(varStelle[1]);
        stelle[2] = PlayerPrefs.GetInt(varStelle[2]);
        // Images are only ever turned on here, never hidden again.
        if (stelle[0] == 1) imgStelle[0].active=true;
        if (stelle[1] == 1) imgStelle[1].active=true;
        if (stelle[2] == 1) imgStelle[2].active=true;
    }
}
