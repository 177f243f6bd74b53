/*
 * Lets the player grab a vine and slide down it. Entering the trigger stops the player's run and
 * fly speed, snaps them onto the pin transform and sets the camera follow multiplier to -1. Update
 * then keeps the player attached to pin as pin slides down by scivola each frame. Pressing the up
 * arrow, the controller's lianajump flag, or death releases the player with a fixed launch
 * velocity and retags the object Untagged until the player leaves. While the player hangs on, a
 * coroutine replays the sound every 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class liana : MonoBehaviour {
    public GameObject player;
    public AudioClip sound;
    public AudioSource PlayerAudio;
    public GameObject cam;
    public SidescrollControl sP;
    private int prevSpeed;
    private float px;
    public Transform rotante;
    public Transform pin;
    public BoxCollider[] box;
    public bool entrata;
    public bool uscita;
    /// <summary>
    /// True while the player hangs on the vine; it gates the position locking and the sliding in
    /// Update.
    /// </summary>
    private bool dondola;
    public Animation anim;
    public float scivola;
    /// <summary>
    /// Starts true; false means the looping sound must be restarted on the next frame the player is
    /// hanging on.
    /// </summary>
    private bool play = true;
    public Vector3 vel;
    public virtual void Start () {
        player = GameObject.FindWithTag("Player");
        cam = GameObject.FindWithTag("MainCamera");
        sP = (SidescrollControl) player.GetComponent(typeof(SidescrollControl));
    }
    public virtual void  Update () {
        PlayerAudio = (AudioSource) player.GetComponent(typeof(AudioSource));
        // && binds tighter than ||, so death releases the player even when entrata is false.
        if ((Input.GetKeyDown(KeyCode.UpArrow) || sP.lianajump) && entrata || sP.death) {
            play = true;
            sP.lianajump = false;
            sP.doubleJump = false;
            sP.jump = false;
            this.gameObject.tag = "Untagged";
            sP.forwardSpeed = 5;
            // Launch velocity is fixed at x 4 and one unit below the controller's jumpSpeed, e.g.
            // jumpSpeed 10 gives (4, 9, 0).
            sP.velocity = new Vector3(4, sP.jumpSpeed - 1, 0);
            dondola = false;
            sP.flySpeed = 1;
            box[0].enabled = false;
            box[1].enabled = false;
        }
        if (dondola) {
            if (!play) {
                StartCoroutine(audio());
                play = true;
            }
            player.transform.position = new Vector3(player.transform.position.x, pin.position.y, player.transform.position.z);
            // The player hangs 0.3 units left of pin, so after OnTriggerEnter centres them on pin,
            // this line shifts them on the next frame.
            player.transform.position = new Vector3(pin.position.x - 0.3f, player.transform.position.y, player.transform.position.z);
            // Sliding stops once pin's local y reaches -19.3 or lower; the step is applied per
            // frame and is not scaled by frame time.
            if (!(pin.localPosition.y <= -19.3f)) {
                    pin.position = new Vector3(pin.position.x, pin.position.y - scivola, pin.position.z);
                }
        }
        // Runs every frame, whether or not the player is hanging, and keeps pin at local x 0.
        pin.localPosition = new Vector3(0, pin.localPosition.y, pin.localPosition.z);
    }
    public virtual IEnumerator audio () {
        if (dondola) {
            PlayerAudio.PlayOneShot(sound);
            yield return new WaitForSeconds(1.5f);
        }
        // Reached after the 1.5 second wait, or at once when the player is not hanging, so that
        // Update can start the clip again.
        play = false;
    }
    public virtual void  OnTriggerEnter ( Collider coll  ){
        if (coll.tag == "Player") {
            anim.Play();
            play = false;
            sP.lianajump = false;
            entrata = true;
            dondola = true;
            ((SmoothFollow2D) cam.GetComponent(typeof(SmoothFollow2D))).mult = -1;
            prevSpeed = (int)sP.forwardSpeed;
            box[0].enabled = true;
            box[1].enabled = true;
            sP.forwardSpeed = 0;
            sP.flySpeed = 0;
            // Pin is first moved to the player's height, then the player is snapped onto pin, so
            // the slide starts where they grabbed.
            pin.position = new Vector3(pin.position.x, player.transform.position.y, pin.position.z);
            player.transform.position = new Vector3(player.transform.position.x, pin.position.y, player.transform.position.z);
            player.transform.position = new Vector3(pin.position.x, player.transform.position.y, player.transform.position.z);
        }
    }
    /// <summary>
    /// Reapplied on each physics step while the player stays inside the trigger.
    /// </summary>
    public virtual void  OnTriggerStay ( Collider coll  ){
        if (coll.tag == "Player") {
            if (!anim.isPlaying) anim.Play();
            sP.canJump = false;
            sP.doubleJump = true;
            sP.animator.SetBool("Liana", true);
        }
    }
    public virtual void  OnTriggerExit ( Collider coll  ){
        if (coll.tag == "Player") {
            ((SmoothFollow2D) cam.GetComponent(typeof(SmoothFollow2D))).mult = 2.5f;
            dondola = false;
            entrata = false;
            // Restores the tag that the release step in Update set to Untagged.
            this.gameObject.tag = "liana";
            sP.animator.SetBool("Liana", false);
        }
    }
}
