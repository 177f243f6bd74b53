using UnityEngine;
/// <summary>
/// Coin. On start it caches the player's SidescrollControl and keeps itself active; when the player
/// touches it, it adds `myVal` to the player's coins, counts it as collected, has the coin sound
/// played and hides itself.
/// </summary>
[System.Serializable]
public class money : MonoBehaviour {
    public GameObject player;
    public SidescrollControl mainScript;
    public int myVal;
    public bool attivo = true;
    public bool respawn = true;
    public int dist = 1;
    public virtual void Start () {
        player = GameObject.FindWithTag("Player");
        mainScript = (SidescrollControl) player.GetComponent(typeof(SidescrollControl));
        this.gameObject.active = true;
    }
    public virtual void  OnTriggerEnter ( Collider coll  ){
        if (coll.tag == "Player") {
            mainScript.money += myVal;
            mainScript.collectedMoney++;
            mainScript.moneta = true;
            this.gameObject.active = false;
        }
    }
}
