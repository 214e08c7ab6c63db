// Stand-in for the game engine: the UI components (UnityEngine.UI), the event a Toggle runs (UnityEngine.Events)
// and the two namespaces that src/ only imports.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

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
	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool encendido;
		// as in the engine, every change runs onValueChanged, also one a script makes
		public bool isOn { get { return encendido; } set { if (encendido == value) return; encendido = value; onValueChanged.Invoke(value); } }
	}
}

namespace UnityEngine.Events
{
	// Only the handlers a scene wires: a method without an argument on a component, which an
	// Instantiate copy of the object calls on its own copy, as the engine does
	[Serializable]
	public abstract class UnityEvent<T0>
	{
		internal List<Llamada> llamadas = new List<Llamada>();
		internal void AgregarPersistente(Component objetivo, string metodo) { llamadas.Add(new Llamada { objetivo = objetivo, metodo = metodo }); }
		public void Invoke(T0 arg0) { foreach (Llamada l in llamadas.ToArray()) Motor.Invocar(l.objetivo, Motor.Metodo(l.objetivo.GetType(), l.metodo), null); }
	}
	[Serializable] internal class Llamada { internal Component objetivo; internal string metodo; }
}

namespace UnityEngine.SceneManagement { internal static class Escenas { } }
namespace UnityEngine.SocialPlatforms { internal static class Social { } }
