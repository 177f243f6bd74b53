using UnityEngine;
/// <summary>
/// Coin data holder. On start it caches the player's SidescrollControl and keeps itself active.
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
}
