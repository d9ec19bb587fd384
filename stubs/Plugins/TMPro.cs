// Stand-in for TextMesh Pro (TMPro): text components that hold the string they show.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] internal string textValue = "";
        public virtual string text { get => textValue; set => textValue = value ?? ""; }
    }

    /// <summary>Text shown in the world (a MeshRenderer's text rather than a canvas's).</summary>
    public class TextMeshPro : TMP_Text { }
}
