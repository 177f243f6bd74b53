/*
 * Shows the title only once per arming. An instance without visualizzaTitolo sets the titolo flag
 * to 1. An instance with it stays visible only when the flag is 1, clears the flag, and otherwise
 * hides itself.
 */
using UnityEngine;
[System.Serializable]
public class titolo : MonoBehaviour {
    public bool visualizzaTitolo = false;
    public int cr;
    // Use this for initialization
    public virtual void Start () {
        cr = PlayerPrefs.GetInt("titolo");
        if (visualizzaTitolo && cr == 1) {
            PlayerPrefs.SetInt("titolo", 0);
            this.gameObject.active = true;
        } else if (visualizzaTitolo && cr == 0) this.gameObject.active = false; else if (!visualizzaTitolo) PlayerPrefs.SetInt("titolo", 1);
        cr = PlayerPrefs.GetInt("titolo");
    }
}
