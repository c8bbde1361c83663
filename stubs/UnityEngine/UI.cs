// A plain stand-in for Unity's UI components, not a rebuild of the engine.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        private string content = string.Empty;

        /// <summary>
        /// Setting it gives its RectTransform a height of 20 for each started 40 characters
        /// </summary>
        public string text
        {
            get { return content; }
            set
            {
                content = value;
                ((RectTransform)transform).sizeDelta = new Vector2(((RectTransform)transform).sizeDelta.x, 20 * ((value.Length + 39) / 40));
            }
        }
    }

    public class Image : Graphic { }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class ScrollRect : MonoBehaviour
    {
        private float position;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

        /// <summary>
        /// Invokes onValueChanged when it changes
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return position; }
            set
            {
                if (value == position) { return; }
                position = value;
                onValueChanged.Invoke(new Vector2(0, value));
            }
        }
    }
}
