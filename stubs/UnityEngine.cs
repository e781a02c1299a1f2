// Stand-in for the Unity engine (UnityEngine): plain objects with no rendering, physics or
// scenes, holding only what the plug-in and the other stand-ins call. AddComponent runs a
// component's Awake as the engine does, which is how the loader starts a plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Returns a copy of the original, as the engine does for prefabs.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)original.Copy();
		}

		protected virtual Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; }

		/// <summary>
		/// Adds the component and runs its Awake, private or not, before returning it.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Copies the hierarchy: names, positions and scales of this object and its children.
		/// </summary>
		protected override Object Copy()
		{
			GameObject copy = new GameObject(name);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			for (int i = 0; i < transform.childCount; i++)
			{
				Instantiate(transform.GetChild(i).gameObject).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		/// <summary>
		/// A component's name is its GameObject's name, so renaming one renames the other.
		/// </summary>
		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	/// <summary>
	/// A blank sprite: its texture holds no pixels.
	/// </summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; } = new Texture2D();
	}

	/// <summary>
	/// A bundle in the plain form this stand-in reads: the names of the assets it holds, one a
	/// line. Each listed asset is a blank object of that name, loaded once and then reused.
	/// </summary>
	public class AssetBundle : Object
	{
		private readonly HashSet<string> assetNames = new HashSet<string>();
		private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static AssetBundle LoadFromStream(Stream stream)
		{
			AssetBundle bundle = new AssetBundle();
			using (StreamReader reader = new StreamReader(stream))
			{
				for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
				{
					if (line.Trim().Length > 0)
					{
						bundle.assetNames.Add(line.Trim());
					}
				}
			}
			return bundle;
		}

		/// <summary>
		/// Returns null for a name the bundle does not hold.
		/// </summary>
		public T LoadAsset<T>(string name) where T : Object, new()
		{
			if (!assetNames.Contains(name))
			{
				return null;
			}
			if (!loaded.TryGetValue(name, out Object asset))
			{
				asset = new T { name = name };
				loaded.Add(name, asset);
			}
			return asset as T;
		}
	}
}
