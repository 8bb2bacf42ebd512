// Stand-in for the Unity engine's built-in components and assets that the game's scripts touch: Camera,
// Animator (parameters, and the animation events its clips would fire), AudioSource, AudioListener,
// renderers, sprites, materials, 2D physics parts and Texture2D. None of them draws, plays or simulates.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// Nothing is drawn, so screen and world coincide.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public sealed class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Dictionary<string, string> clipEvents = new Dictionary<string, string>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) == value && parameters.ContainsKey(name)) return;
			parameters[name] = value;
			string method;
			if (clipEvents.TryGetValue(name + "=" + value, out method)) Engine.QueueEvent(this, name, value, method);
		}

		// Host: the animation event that the clip of the state reached by this value fires, as the
		// animator controller asset would hold it.
		public void AddEvent(string parameter, int value, string method) { clipEvents[parameter + "=" + value] = method; }

		internal override void Cloned() { parameters = new Dictionary<string, object>(parameters); }
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public sealed class AudioListener : Behaviour { }

	public class Renderer : Component
	{
		public int sortingOrder;
		Material _material;

		// As in Unity, the renderer's own copy of its material.
		public Material material { get { return _material ?? (_material = new Material()); } }
		internal override void Cloned() { _material = null; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public sealed class Sprite : Object { }

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class Rigidbody2D : Component
	{
		public float mass = 1;
	}

	public sealed class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public sealed class Texture2D : Object
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
}
