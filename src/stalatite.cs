/*
 * Stalactite that drops once when a sasso-tagged object collides with it, and resets when the
 * player dies. Start places it at PosUpY and caches the player's AudioSource for the drop sound.
 * While the player is alive, Update moves it fallSpeed units per frame toward PosDownY. It then
 * clamps it there and runs a 3 second timer. The off flag makes a second hit do nothing until a
 * death clears it.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class stalatite : MonoBehaviour {
    public GameObject player;
    public AudioClip sound;
    public AudioSource PlayerAudio;
    public bool inverti;
    public bool fall;
    public float time = 0;
    public float PosUpY;
    public float PosDownY;
    public float fallSpeed;
    /// <summary>
    /// Set by the first rock hit so later hits neither restart the fall nor replay the sound.
    /// </summary>
    private bool off = false;
    private bool timer = false;
    public virtual void Start () {
        transform.position = new Vector3(transform.position.x, PosUpY, transform.position.z);
        player = GameObject.FindWithTag("Player");
        PlayerAudio = (AudioSource) player.GetComponent(typeof(AudioSource));
    }
    public virtual void  Update () {
        if (!((SidescrollControl) player.GetComponent(typeof(SidescrollControl))).death) {
            if (fall) {
                // With inverti set, the object rises instead, so PosDownY is expected above PosUpY
                // and the comparison flips to >=.
                if (!inverti) {
                    if (transform.position.y <= PosDownY) {
                        fall = false;
                        timer = true;
                        time = 0;
                        // The position is checked before moving, so it can overshoot for one frame
                        // and is then snapped back; e.g. PosDownY 2, fallSpeed 0.5 at y 2.3 moves
                        // to 1.8, then snaps to 2.
                        transform.position = new Vector3(transform.position.x, PosDownY, transform.position.z);
                    } else {
                            transform.position = new Vector3(transform.position.x, transform.position.y - fallSpeed, transform.position.z);
                        }
                } else {
                        if (transform.position.y >= PosDownY) {
                            fall = false;
                            timer = true;
                            time = 0;
                            transform.position = new Vector3(transform.position.x, PosDownY, transform.position.z);
                        } else {
                                transform.position = new Vector3(transform.position.x, transform.position.y + fallSpeed, transform.position.z);
                            }
                    }
            }
            if (timer) {
                time += Time.deltaTime;
                if (time >= 3) {
                    time = 0;
                    timer = false;
                }
            }
        }
        // On death it snaps back up, stops falling and `off` is cleared so the next rock hit can
        // trigger it again.
        if (((SidescrollControl) player.GetComponent(typeof(SidescrollControl))).death) {
            fall = false;
            off = false;
            transform.position = new Vector3(transform.position.x, PosUpY, transform.position.z);
        }
    }
    public virtual void  OnCollisionEnter ( Collision coll  ){
        // Only a collider tagged sasso starts the fall.
        if (coll.collider.tag == "sasso" && !off) {
            fall = true;
            PlayerAudio.PlayOneShot(sound);
            off = true;
        }
    }
}
