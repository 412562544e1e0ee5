// Stand-in for Unity's UI (UnityEngine.UI Graphic, Image, Text), not the real
// engine: components holding what is shown; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
