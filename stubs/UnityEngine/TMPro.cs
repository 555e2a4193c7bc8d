// Stand-in for TextMeshPro, not TextMeshPro: text components and the input field, as plain holders of their text.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    // its text component shows what is typed, followed by TextMeshPro's zero-width space
    public class TMP_InputField : MonoBehaviour
    {
        public TMP_Text textComponent;
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                if (textComponent != null) textComponent.text = value + "\u200B";
            }
        }
    }
}
