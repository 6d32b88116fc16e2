// Stands in for the Unity engine: UnityEngine.UI.Text (prints each change) and UnityEngine.Events.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string t = "";

        public string text
        {
            get => t;
            set
            {
                if (value == t) return;
                t = value;
                Engine.Out.WriteLine("text " + name + ": " + value?.Replace("\n", "\\n"));
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
