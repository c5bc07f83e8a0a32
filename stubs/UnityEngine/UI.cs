// Stand-in for Unity's UI (not Unity): the widgets hold their state and draw nothing; the example
// prints them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";

        public Color color;
    }

    public class Button : Component
    {
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class GridLayoutGroup : Component
    {
        public int constraintCount;

        public Vector2Int cellSize;
    }
}

namespace UnityEngine.UIElements
{
}
