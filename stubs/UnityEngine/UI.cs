// Stand-in for Unity's UI components (UnityEngine.UI): each holds what the scripts set, for the Player to print.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class RawImage : Component
    {
        public Texture2D texture;

        public void SetNativeSize() { }
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
