// Stand-in for UnityEngine.UI.Text: a label that keeps its text and font size. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }
}
