// Stand-in for the Unity engine's UI: Canvas and UnityEngine.UI.Text. There is no renderer: at the end
// of a frame, each shown Text whose text changed is printed as one line, "[screen] name: text".
namespace UnityEngine
{
    /// <summary> A disabled canvas hides the texts below it. </summary>
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        internal string shown = "";
    }
}
