using UnityEngine;
/// <summary>
/// Camera follow: each frame it moves smoothly toward the player (tag "Player"), `mult` ahead on x
/// and level on y, keeping its own z; while `locking` is set it holds still.
/// </summary>
[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {
    public Transform target;
    public float mult = 2.5f;
    public bool locking;
    public float smooth = 5;
    public virtual void Start () {
        target = GameObject.FindWithTag("Player").transform;
    }
    public virtual void  Update () {
        if (!locking) {
            float k = Time.deltaTime * smooth;
            if (k > 1) k = 1;
            Vector3 pos = transform.position;
            pos.x += (target.position.x + mult - pos.x) * k;
            pos.y += (target.position.y - pos.y) * k;
            transform.position = pos;
        }
    }
}
