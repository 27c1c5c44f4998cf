// Stand-in for the Unity engine's UI: the values the game's scripts read and set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
