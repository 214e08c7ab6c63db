// Stand-in for the game engine: the UI components (UnityEngine.UI) and the two namespaces that src/ only imports.
namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}
	public class Graphic : UIBehaviour { public Color color { get; set; } = new Color(1, 1, 1, 1); }
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic { public string text { get; set; } = ""; }
	public class Image : MaskableGraphic { public Sprite sprite { get; set; } }
	public class Selectable : UIBehaviour { public bool interactable { get; set; } = true; }
	public class Button : Selectable { }
	public class InputField : Selectable { public string text { get; set; } = ""; }
	public class Toggle : Selectable { public bool isOn { get; set; } }
}

namespace UnityEngine.SceneManagement { internal static class Escenas { } }
namespace UnityEngine.SocialPlatforms { internal static class Social { } }
