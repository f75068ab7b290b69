// Stand-in for TextMeshPro's text: it holds its text for the host to print. It is not TextMeshPro.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}
