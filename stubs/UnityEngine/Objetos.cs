// Stand-in for the game engine: objects, the GameObject/Transform tree, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's object model. Object compares destroyed objects as equal to null.
	/// GameObject and Transform form the object tree, and components and behaviours hand their
	/// lifecycle and messages to Motor. Copias clones a tree for Instantiate and then remaps copied
	/// field references to the new objects.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destruido;
		[NonSerialized] string nombre = "";
		public string name
		{
			get { return this is Component c && c.go != null ? c.go.name : nombre; }
			set { if (this is Component c && c.go != null) c.go.name = value; else nombre = value; }
		}

		public static implicit operator bool(Object o) { return o != null; }
		public static bool operator ==(Object a, Object b)
		{
			bool na = ReferenceEquals(a, null) || a.destruido, nb = ReferenceEquals(b, null) || b.destruido;
			if (na || nb) return na && nb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Motor.Destruir(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.conservar = true;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in Motor.Escena())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.componentes) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
		public static Object Instantiate(Object original) { return Copias.Clonar(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copias.Clonar(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Copias.Clonar(original, null, Quaternion.identity); }
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> componentes = new List<Component>();
		[NonSerialized] internal bool activo = true, prefab, conservar;
		[NonSerialized] internal string etiqueta = "Untagged";
		[NonSerialized] Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			componentes.Add(tr);
			Motor.todos.Add(this);
		}

		internal bool EsPrefab { get { Transform t = tr; while (t.padre != null) t = t.padre; return t.go.prefab; } }
		internal void CambiarTransform(Transform nuevo) { componentes[componentes.IndexOf(tr)] = nuevo; tr = nuevo; }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && (tr.padre == null || tr.padre.go.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (activo == value) return;
			activo = value;
			// Turning an object off sends no OnDisable to its behaviours here, whereas Unity does.
			if (value) Motor.Activar(this); else Motor.Desactivado(this);
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			if (c is Transform nuevo)
			{
				nuevo.Copiar(tr);
				CambiarTransform(nuevo);
				return c;
			}
			componentes.Add(c);
			if (c is MonoBehaviour mb) Motor.ActivarComponente(mb);
			return c;
		}
		public Component AddComponent(string className)
		{
			Assembly entrada = Assembly.GetEntryAssembly();
			if (entrada != null) foreach (AssemblyName n in entrada.GetReferencedAssemblies()) Assembly.Load(n);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in Copias.Tipos(a))
					if (t.Name == className && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
			Motor.Log("AddComponent: script '" + className + "' not found");
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in componentes) if (type.IsInstanceOfType(c) && !c.destruido) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public void SendMessage(string methodName) { Motor.Enviar(this, methodName, null, false, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Motor.Enviar(this, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Motor.Enviar(this, methodName, value, true, options, false); }
		public void BroadcastMessage(string methodName) { Motor.Enviar(this, methodName, null, false, SendMessageOptions.RequireReceiver, true); }

		public static GameObject Find(string name)
		{
			string[] partes = name.Split('/');
			bool raiz = name.StartsWith("/");
			foreach (GameObject go in Motor.Escena())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = partes.Length - 1;
				while (i >= 0 && partes[i] != "" && t != null && t.go.name == partes[i]) { t = t.padre; i--; }
				if (i < 0 || (partes[i] == "" && i == 0 && raiz && t == null)) return go;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Motor.Escena().Where(go => go.activeInHierarchy && go.etiqueta == tag).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.etiqueta; } set { go.etiqueta = value; } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type)
		{
			foreach (Component c in go.componentes) if (c.GetType().Name == type && !c.destruido) return c;
			return null;
		}
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t)
		{
			List<Component> r = new List<Component>();
			Recorrer(go, t, r);
			return r.ToArray();
		}
		static void Recorrer(GameObject g, Type t, List<Component> r)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.componentes) if (t.IsInstanceOfType(c) && !c.destruido) r.Add(c);
			foreach (Transform h in g.transform.hijos) Recorrer(h.go, t, r);
		}

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { Motor.Enviar(go, methodName, null, false, options, false); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Motor.Enviar(go, methodName, null, false, options, true); }
	}

	public class Behaviour : Component
	{
		bool habilitado = true;
		public bool enabled
		{
			get { return habilitado; }
			set
			{
				if (habilitado == value) return;
				habilitado = value;
				// Disabling a behaviour sends no OnDisable here, unlike Unity.
				if (this is MonoBehaviour mb) { if (value) Motor.ActivarComponente(mb); else mb.habilitadoLlamado = false; }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool despierto, iniciado, habilitadoLlamado;

		public Coroutine StartCoroutine(IEnumerator routine) { return Motor.Iniciar(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Motor.Metodo(GetType(), methodName);
			if (m == null) { Motor.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
		}
		public void StopAllCoroutines() { Motor.Detener(this); }
		public void Invoke(string methodName, float time) { Motor.Invoke(this, methodName, time); }
		public void CancelInvoke() { Motor.CancelarInvoke(this); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform padre;
		[NonSerialized] internal List<Transform> hijos = new List<Transform>();
		[NonSerialized] internal Vector3 lp, ls = Vector3.one;
		[NonSerialized] internal Quaternion lr = Quaternion.identity;

		internal void Copiar(Transform t)
		{
			lp = t.lp; lr = t.lr; ls = t.ls; padre = t.padre; hijos = t.hijos;
			foreach (Transform h in hijos) h.padre = this;
			if (padre != null) padre.hijos[padre.hijos.IndexOf(t)] = this;
		}

		public Transform parent
		{
			get { return padre; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (padre != null) padre.hijos.Remove(this);
				padre = value;
				if (value != null) value.hijos.Add(this);
				// Only world position and rotation are restored; localScale is left as it was, so
				// world scale changes under a scaled parent, while Unity also adjusts scale to
				// keep it.
				position = p; rotation = r;
				if (value != null && go.activeInHierarchy) Motor.Activar(go);
			}
		}
		public int childCount { get { return hijos.Count; } }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string parte in name.Split('/'))
			{
				t = t.hijos.FirstOrDefault(h => h.go.name == parte);
				if (t == null) return null;
			}
			return t;
		}

		internal Vector3 escalaGlobal { get { return padre == null ? ls : Vector3.Escalar(padre.escalaGlobal, ls); } }
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return padre == null ? lp : padre.position + Quaternion.Rotar(padre.rotation, Vector3.Escalar(padre.escalaGlobal, lp)); }
			set { lp = padre == null ? value : Vector3.Escalar(Vector3.Inversa(padre.escalaGlobal), Quaternion.Rotar(Quaternion.Inversa(padre.rotation), value - padre.position)); }
		}
		public Quaternion rotation
		{
			get { return padre == null ? lr : Quaternion.Mul(padre.rotation, lr); }
			set { lr = padre == null ? value : Quaternion.Mul(Quaternion.Inversa(padre.rotation), value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Matrix4x4 localToWorldMatrix
		{
			get { Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls); return padre == null ? m : padre.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get { Matrix4x4 m = Matrix4x4.InversaTRS(lp, lr, ls); return padre == null ? m : m * padre.worldToLocalMatrix; }
		}
		public void Rotate(Vector3 eulerAngles) { lr = Quaternion.Mul(lr, Quaternion.Euler(eulerAngles)); }
		public void Translate(Vector3 translation) { position = position + Quaternion.Rotar(rotation, translation); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal Motor.Corrutina corrutina; internal Coroutine() { } }
	public sealed class WaitForSeconds : YieldInstruction { internal float segundos; public WaitForSeconds(float seconds) { segundos = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	// Instantiate: deep copy of the object tree, its components and their field values
	internal static class Copias
	{
		internal static IEnumerable<Type> Tipos(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		internal static Object Clonar(Object original, Vector3? pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				o.name = original.name + "(Clone)";
				return o;
			}
			var mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copia = Arbol(go, mapa);
			foreach (var par in mapa.ToArray()) if (par.Key is Component c) Campos(c, par.Value, c.GetType(), mapa, 0);
			copia.name = go.name + "(Clone)";
			if (pos.HasValue) { copia.transform.position = pos.Value; copia.transform.rotation = rot; }
			Motor.Activar(copia);
			return (Object)mapa[original];
		}

		static GameObject Arbol(GameObject go, Dictionary<object, object> mapa)
		{
			GameObject g = new GameObject(go.name) { activo = go.activo, etiqueta = go.etiqueta };
			mapa[go] = g;
			foreach (Component c in go.componentes)
			{
				if (c is Transform t)
				{
					if (t.GetType() != typeof(Transform)) { Transform n = (Transform)Activator.CreateInstance(t.GetType(), true); n.go = g; n.Copiar(g.transform); g.CambiarTransform(n); }
					g.transform.lp = t.lp; g.transform.lr = t.lr; g.transform.ls = t.ls;
					mapa[t] = g.transform;
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = g;
				g.componentes.Add(nc);
				mapa[c] = nc;
			}
			foreach (Transform h in go.transform.hijos)
			{
				GameObject hc = Arbol(h.go, mapa);
				hc.transform.padre = g.transform;
				g.transform.hijos.Add(hc.transform);
			}
			return g;
		}

		/// <summary>
		/// Every instance field is copied, private ones too, unless it is marked NonSerialized or
		/// holds a delegate. Unity's Instantiate copies only public or SerializeField fields.
		/// </summary>
		static void Campos(object origen, object destino, Type t, Dictionary<object, object> mapa, int prof)
		{
			for (; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(destino, Valor(f.GetValue(origen), mapa, prof));
		}

		static object Valor(object v, Dictionary<object, object> mapa, int prof)
		{
			if (v == null) return null;
			if (v is Object o) return mapa.TryGetValue(o, out object c) ? c : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				if (a.Rank == 1 && !t.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) n.SetValue(Valor(a.GetValue(i), mapa, prof), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(Valor(x, mapa, prof));
				return n;
			}
			if (prof < 6 && t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System") && !(v is Delegate))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				Campos(v, n, t, mapa, prof + 1);
				return n;
			}
			return v;
		}
	}
}
