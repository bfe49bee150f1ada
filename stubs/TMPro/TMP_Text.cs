// Stand-in for TextMesh Pro (TMPro): the text component the game's views set. Nothing is drawn; the
// text is kept so the host can list it. Not abstract here, so a blank placeholder can be created.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text;

        public virtual string text { get { return m_text; } set { m_text = value; } }
    }
}
