using UnityEngine;
/// <summary>
/// On the resume button: its click enables this component, and SidescrollControl leaves pause when
/// it finds it enabled, then disables it again.
/// </summary>
[System.Serializable]
public class button : MonoBehaviour {
}
