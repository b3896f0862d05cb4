// Stand-in for the engine's UI package (UnityEngine.UI) and its ads package (UnityEngine.Advertisements): the
// members that the game's scripts use, and nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The scripts only name this namespace; this empty class makes it exist.</summary>
    public static class Advertisement { }
}
