// Stand-in for Unity's rendering, audio, particle and GUI types (Unity 4): plain data holders,
// nothing is drawn or played. Camera does the orthographic screen-to-world math the touch code needs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		/// <summary>
		/// The aspect is fixed at 16:9 unless code sets it. Unity derives a camera's aspect from
		/// the screen or viewport size.
		/// </summary>
		public float aspect = 16f / 9f;
		public bool orthographic = true;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float depth;
		public Color backgroundColor;
		/// <summary>
		/// When no object is tagged MainCamera, this stub falls back to any active camera. Unity
		/// returns null in that case.
		/// </summary>
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : FindObjectOfType<Camera>(); } }

		/// <summary>Orthographic: the screen spans 2 * orthographicSize world units high, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This always uses orthographic math and ignores the orthographic flag. A perspective
			// camera in Unity would project through its field of view instead.
			float h = orthographicSize * 2f, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize * 2f, w = h * aspect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / w + 0.5f) * Screen.width, (local.y / h + 0.5f) * Screen.height, local.z);
		}
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Material sharedMaterial { get; set; }
		public Material material { get { return _material ?? (_material = sharedMaterial ?? new Material((Shader)null)); } set { _material = value; sharedMaterial = value; } }
		/// <summary>
		/// Only one material is returned, and setting keeps only the first entry of the array.
		/// Unity keeps one material per submesh.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
		/// <summary>
		/// Here visible only means enabled on an active object. In Unity it means that some camera
		/// actually renders the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// The bounds are a box at the object's position, sized by its world scale. Unity's bounds
		/// enclose the rendered mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get { return _mesh ?? (_mesh = sharedMesh ?? new Mesh()); } set { _mesh = value; sharedMesh = value; } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void MarkDynamic() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; color = Color.white; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var p in source._properties) _properties[p.Key] = p.Value; }
		/// <summary>
		/// The shader source string is ignored, and the material gets no shader. Unity builds a
		/// shader from the contents.
		/// </summary>
		public Material(string contents) { color = Color.white; }
		public Shader shader { get; set; }
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public void SetColor(string name, Color c) { if (name == "_Color") color = c; _properties[name] = c; }
		public void SetFloat(string name, float v) { _properties[name] = v; }
		public float GetFloat(string name) { object v; return _properties.TryGetValue(name, out v) ? (float)v : 0f; }
	}

	public sealed class Shader : Object
	{
		/// <summary>Any shader name gives a blank shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// The format is always ARGB32, whatever format was passed to the constructor.
		/// </summary>
		public TextureFormat format { get { return TextureFormat.ARGB32; } }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int w, int h) { width = w; height = h; return true; }
	}

	public sealed class RenderTexture : Texture { }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public struct CharacterInfo
	{
		public int index;
		public Rect uv;
		public Rect vert;
		public float width;
		public int size;
		public FontStyle style;
		public bool flipped;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	/// <summary>A blank font: every character is known, a square of the requested size.</summary>
	public sealed class Font : Object
	{
		public delegate void FontTextureRebuildCallback();
		public FontTextureRebuildCallback textureRebuildCallback;
		public Material material { get; set; }
		public CharacterInfo[] characterInfo { get; set; }
		public Font() { material = new Material((Shader)null); characterInfo = new CharacterInfo[0]; }
		public Font(string name) : this() { this.name = name; }
		public bool HasCharacter(char c) { return true; }
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
		{
			int s = size == 0 ? 16 : size;
			info = new CharacterInfo { index = ch, size = s, style = style, width = s, vert = new Rect(0, 0, s, -s), uv = new Rect(0, 0, 0, 0) };
			return true;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// The length is always zero. Unity gives the clip's duration in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	/// <summary>Nothing is heard: the source keeps its settings and whether it is playing.</summary>
	public class AudioSource : Behaviour
	{
		bool _playing;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		public float time { get; set; }
		public bool isPlaying { get { return _playing; } }
		/// <summary>
		/// Nothing advances playback in this stub, so isPlaying stays true until Stop or Pause. In
		/// Unity it turns false once a non-looping clip has finished.
		/// </summary>
		public void Play() { _playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		bool _playing;
		public int maxParticles = 1000;
		public float startSize = 1f, startDelay, startSpeed = 5f, startLifetime = 5f, duration = 5f, playbackSpeed = 1f, emissionRate = 10f;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public bool isPlaying { get { return _playing; } }
		public void Play() { _playing = true; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { _playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { _playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy, startEnergy, size, rotation, angularVelocity;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public Particle[] particles = new Particle[0];
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public void Emit() { }
		public void Emit(int count) { }
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; }
	public class Collider : Component { public bool enabled = true; public bool isTrigger; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
	public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic, useGravity = true; }
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement { public string text; }
	public class GUITexture : GUIElement { public Texture texture; public Color color; }

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>Evaluates between keys with Hermite curves from their tangents, as Unity does.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public AnimationCurve() : this(new Keyframe[0]) { }
		public int length { get { return keys.Length; } }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (t > keys[i].time) continue;
				Keyframe a = keys[i - 1], b = keys[i];
				float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
			}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { float k = (v1 - v0) / (t1 - t0); return new AnimationCurve(new Keyframe(t0, v0, 0, k), new Keyframe(t1, v1, k, 0)); }
	}

	[Serializable]
	public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
	[Serializable]
	public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }

	/// <summary>Blends linearly between its colour and alpha keys.</summary>
	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
		public Color Evaluate(float t)
		{
			Color c = colorKeys.Length == 0 ? Color.white : colorKeys[colorKeys.Length - 1].color;
			for (int i = 0; i < colorKeys.Length; i++)
				if (t <= colorKeys[i].time)
				{
					c = i == 0 ? colorKeys[0].color : Color.Lerp(colorKeys[i - 1].color, colorKeys[i].color, (t - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
					break;
				}
			float a = alphaKeys.Length == 0 ? 1 : alphaKeys[alphaKeys.Length - 1].alpha;
			for (int i = 0; i < alphaKeys.Length; i++)
				if (t <= alphaKeys[i].time)
				{
					a = i == 0 ? alphaKeys[0].alpha : Mathf.Lerp(alphaKeys[i - 1].alpha, alphaKeys[i].alpha, (t - alphaKeys[i - 1].time) / (alphaKeys[i].time - alphaKeys[i - 1].time));
					break;
				}
			c.a = a;
			return c;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextClipping { Overflow, Clip }

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
		public TextClipping clipping { get; set; }
		public GUIStyle() { normal = new GUIStyleState(); }
		public GUIStyle(GUIStyle other) { normal = other.normal; fontSize = other.fontSize; alignment = other.alignment; font = other.font; wordWrap = other.wordWrap; }
		public GUIStyleState normal { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public Font font { get; set; }
		public bool wordWrap { get; set; }
	}
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIContent { public static GUIContent none { get { return new GUIContent(""); } } public string text; public GUIContent(string text) { this.text = text; } }

	/// <summary>Immediate-mode GUI: nothing is drawn and no button is ever pressed.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static bool enabled = true;
		public static bool Button(Rect r, string text) { return false; }
		public static bool Button(Rect r, string text, GUIStyle style) { return false; }
		public static bool Button(Rect r, Texture image) { return false; }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return false; }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return false; }
		public static void Label(Rect r, string text) { }
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void Label(Rect r, Texture image) { }
		public static void Box(Rect r, string text) { }
		public static void DrawTexture(Rect r, Texture image) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { }
	}
	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}
	public class GUILayoutOption { }

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>No keyboard shows on this machine: the text stays as opened unless the host types
	/// into it (EngineHost.TypeOnKeyboard).</summary>
	public class TouchScreenKeyboard
	{
		public string text;
		public bool active, done, wasCanceled;
		internal static TouchScreenKeyboard opened;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
		{
			return opened = new TouchScreenKeyboard { text = text, active = true };
		}
	}
}
