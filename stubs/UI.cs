// Stand-in for Unity's UI (Text, Image) and UnityEvent.

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";

        internal override string Describe()
        {
            return text.Length == 0 ? null : "\"" + text + "\"";
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;

        internal override string Describe()
        {
            return "color=" + color + " fill=" + Engine.Format(fillAmount);
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Empty here, unlike Unity's UnityEvent, which holds listeners and invokes them.
    /// </summary>
    public class UnityEvent
    {
    }
}
