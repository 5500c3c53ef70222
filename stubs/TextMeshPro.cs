// Stand-in for the TextMeshPro package: a text and its colour, with no renderer.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
