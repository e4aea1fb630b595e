// Stand-in for the text mesh add-on (EasyFontTextMesh), not a rebuild: it keeps the text and size that
// the game's scripts set; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text = "";
    public float Size = 1f;
}
