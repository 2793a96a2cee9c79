// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): only the parts that the scripts in src/ and the graph window use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
    }
}
