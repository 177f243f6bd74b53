using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Stalactite that starts at `PosUpY`, drops to `PosDownY` once a rock tagged "sasso" hits it, and
/// returns to `PosUpY` when the player dies.
/// </summary>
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
    private bool off = false;
    private bool timer = false;
    public virtual void Start () {
        // Starts at the raised height regardless of where it was placed in the scene.
        float _tmp0 = PosUpY;
        Vector3 _tmp1 = transform.position;
        _tmp0 = _tmp1.y = _tmp0;
        transform.position = _tmp1;
        player = GameObject.FindWithTag("Player");
        PlayerAudio = (AudioSource) player.GetComponent(typeof(AudioSource));
    }
    public virtual void  Update () {
        bool eg = true;
        // All movement is frozen while the player is dead.
        if (!((SidescrollControl) player.GetComponent(typeof(SidescrollControl))).death) {
            if (fall) {
                // With `inverti`, it "falls" upward: `PosDownY` must lie above `PosUpY` and
                // `fallSpeed` is added instead.
                if (!inverti) {
                    if (transform.position.y <= PosDownY) {
                        fall = false;
                        timer = true;
                        time = 0;
                        // Clamped to `PosDownY` so an overshoot on the last step is removed.
                        float _tmp3 = PosDownY;
                        Vector3 _tmp4 = transform.position;
                        _tmp3 = _tmp4.y = _tmp3;
                        transform.position = _tmp4;
                    } else {
                            // `fallSpeed` is per frame, not scaled by deltaTime, so the fall rate
                            // depends on frame rate.
                            float _tmp5 = transform.position.y - fallSpeed;
                            Vector3 _tmp6 = transform.position;
                            _tmp5 = _tmp6.y = _tmp5;
                            transform.position = _tmp6;
                        }
                } else {
                        if (transform.position.y >= PosDownY) {
                            fall = false;
                            timer = true;
                            time = 0;
                            float _tmp7 = PosDownY;
                            Vector3 _tmp8 = transform.position;
                            _tmp7 = _tmp8.y = _tmp7;
                            transform.position = _tmp8;
                        } else {
                                float _tmp9 = transform.position.y + fallSpeed;
                                Vector3 _tmp10 = transform.position;
                                _tmp9 = _tmp10.y = _tmp9;
                                transform.position = _tmp10;
                            }
                    }
            }
            if (timer) {
                time += Time.deltaTime;
                // The landing timer runs for 3 seconds, then resets itself.
                if (time >= 3) {
                    time = 0;
                    timer = false;
                }
            }
        }
        // On death it snaps back up, stops falling and `off` is cleared so the next rock hit can
        // trigger it again.
        if (((SidescrollControl) player.GetComponent(typeof(SidescrollControl))).death == eg) {
            fall = false;
            off = false;
            float _tmp11 = PosUpY;
            Vector3 _tmp12 = transform.position;
            _tmp11 = _tmp12.y = _tmp11;
            transform.position = _tmp12;
        }
    }
    public virtual void  OnCollisionEnter ( Collision coll  ){
        // `off` makes each stalactite fall and play its sound only once per life.
        if (coll.collider.tag == "sasso" && !off) {
            fall = true;
            PlayerAudio.PlayOneShot(sound);
            off = true;
        }
    }
}
