// Stand-in for uGUI's UnityEngine.UI.Text: only the type (the game names the namespace and the
// type, but calls none of its members).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
    }
}
