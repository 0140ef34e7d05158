// Stand-in for Unity's UI components (UnityEngine.UI): only what src/ and examples/Play use.
// Not Unity's code.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        float current;
        public float minValue, maxValue = 1;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Scrollbar : Component
    {
        float current;
        public bool interactable = true;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0, 1);
        }
    }
}
