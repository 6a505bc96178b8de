// Stand-in for the engine's UI texts (UnityEngine.UI.Text) and TextMeshPro's TextMeshProUGUI and
// TMP_InputField: they only hold their text for the player to show or type into.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";

        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}
