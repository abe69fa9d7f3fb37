// Stand-in for Unity's UI library (UnityEngine.UI): the text label that the level buttons use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
