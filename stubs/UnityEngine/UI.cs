// Stand-in for Unity's UI components: nothing is drawn; not Unity.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Image : Component
{
    /// <summary>
    /// Starts at all zero here; Unity's Image starts white.
    /// </summary>
    public Color color;
}
