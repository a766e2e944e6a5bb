// Stand-in for Unity's UI package (UnityEngine.UI): the parts keep what is set and draw nothing.
// Not Unity's code.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}
