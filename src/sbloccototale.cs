using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class sbloccototale : MonoBehaviour {
    public Text testoMonete;
    public Text testoStelle;
    public Text testoLiv1;
    public string[] Liv1;
    public Text testoLiv2;
    public string[] Liv2;
    public Text testoLiv3;
    public string[] Liv3;
    private int stelleZ1;
    private int stelleZ2;
    private int stelleZ3;
    private int k;
    /// <summary>
    /// Counts the levels per zone whose flag equals 1 and shows the counts. This is done once at
    /// start, so later changes are not reflected.
    /// </summary>
    public virtual void Start () {
        k = 0;
        for (; k < Liv1.Length; k++) {
            if (PlayerPrefs.GetInt(Liv1[k]) == 1) stelleZ1++;
        }
        k = 0;
        for (; k < Liv2.Length; k++) {
            if (PlayerPrefs.GetInt(Liv2[k]) == 1) stelleZ2++;
        }
        k = 0;
        for (; k < Liv3.Length; k++) {
            if (PlayerPrefs.GetInt(Liv3[k]) == 1) stelleZ3++;
        }
        testoLiv1.text = stelleZ1.ToString();
        testoLiv2.text = stelleZ2.ToString();
        testoLiv3.text = stelleZ3.ToString();
    }
    public virtual void  Update () {
        // Totals are re-read every frame so they follow changes made elsewhere.
        testoMonete.text = PlayerPrefs.GetInt("MoneteGioco").ToString();
        testoStelle.text = PlayerPrefs.GetInt("StelleGioco").ToString();
    }
}
