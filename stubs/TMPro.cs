// Stand-in for TextMesh Pro's text components (TMPro), not TextMesh Pro itself: the text is kept,
// nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
