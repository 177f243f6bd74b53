using UnityEngine;
/// <summary>
/// Sound bank on the object tagged "Sounds"; SidescrollControl plays its effects by index.
/// </summary>
[System.Serializable]
public class Suoni : MonoBehaviour {
    public AudioClip[] effects;
}
