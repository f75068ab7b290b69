// Stand-in for TextMeshPro's text; not TextMeshPro.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}
