/*
 * Steps through the Scene sprites on this object's Image each time Cambio is called.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class storia : MonoBehaviour {
    public Sprite[] Scene;
    private Image pannello;
    public Button bottone;
    private int k;
    public virtual void Start () {
        pannello = ((Image) this.gameObject.GetComponent(typeof(Image)));
        k = 0;
    }
    public virtual void  Cambio (){
        // Once every sprite has been shown, the next call resets to the first one, makes bottone
        // interactable and hides this object; e.g. with 3 sprites, the fourth call closes it.
        if (k < Scene.Length) {
            pannello.sprite = Scene[k];
            k++;
        } else {
                k = 0;
                pannello.sprite = Scene[k];
                bottone.interactable=true;
                this.gameObject.active=false;
            }
    }
}
