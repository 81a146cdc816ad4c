// Stand-in for TextMesh Pro (TMPro): a UI text that holds its string and alignment.
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center, Right }

    public class TextMeshProUGUI : Graphic
    {
        public string text;
        public TextAlignmentOptions alignment = TextAlignmentOptions.Center;
    }
}
