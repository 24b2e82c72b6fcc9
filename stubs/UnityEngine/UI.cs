// Engine stand-in: the uGUI component types, named by type only.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { }

    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour { }
}
