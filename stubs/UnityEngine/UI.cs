// Stand-in for Unity's UI components: nothing is drawn, they hold their values for the host to print.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Image : Component
{
    public Color color;
}
