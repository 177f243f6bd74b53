// Stand-in for Unity's UnityEngine.UI: the fields of its widgets that the scripts use.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Button : MonoBehaviour { public bool interactable = true; }

    public class Image : MonoBehaviour { public Sprite sprite; }
}
