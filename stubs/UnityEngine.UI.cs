// Stand-in for Unity's UI text, with only the member the scripts call.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
