// Stand-in for TextMeshPro (TMPro), the text renderer: a UI component that holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
