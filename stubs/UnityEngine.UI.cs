// Stand-in of the Unity engine's UI for running the game's scripts here; it is not the engine.
// Nothing is drawn: a Text holds its text and colour, an Image its colour.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Image : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }
}
