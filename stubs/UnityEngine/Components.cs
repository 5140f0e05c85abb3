// Engine stand-in (UnityEngine): renderers, art, sound, animation, particles, cameras and text meshes:
// plain state holders (no drawing, no sound).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly } }

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D() { }
		public Texture2D(int w, int h) { width = w; height = h; }
		public Texture2D(int w, int h, TextureFormat f, bool mipmap) : this(w, h) { }
		/// <summary>
		/// Any non-empty array counts as loaded and nothing is decoded, so the size and pixels stay
		/// as they were; Unity decodes PNG or JPG data, resizes the texture and returns false for
		/// data it cannot decode.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void SetPixel(int x, int y, Color c) { Pixels()[y * width + x] = c; }
		/// <summary>
		/// Out-of-range coordinates are always clamped here, whatever wrapMode says; Unity repeats
		/// them when the wrap mode is Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return Pixels()[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public Color[] GetPixels() { return (Color[])Pixels().Clone(); }
		public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
		Color[] Pixels() { return pixels ?? (pixels = new Color[width * height]); }
		public void Apply() { }
		/// <summary>
		/// Gives an empty array; Unity returns the encoded PNG bytes.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}
	public class RenderTexture : Texture { }
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
		public Rect rect = new Rect(0, 0, 64, 64);
		public Vector2 pivot = new Vector2(32, 32);
		public float pixelsPerUnit = 100;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		internal static Sprite Blank(string name) { return new Sprite { name = name }; }
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return Create(t, r, pivot, 100); }
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) { return new Sprite { texture = t, rect = r, pivot = pivot, pixelsPerUnit = ppu, name = t == null ? "" : t.name }; }
	}
	/// <summary>
	/// Any name gives a new shader; Unity returns null when no shader has that name.
	/// </summary>
	public class Shader : Object { public static Shader Find(string n) { return new Shader { name = n }; } }
	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader s) { shader = s; }
		/// <summary>
		/// Copies only color, shader and main texture; Unity's copy carries every property,
		/// including those set through SetFloat or SetColor.
		/// </summary>
		public Material(Material m) { color = m.color; shader = m.shader; mainTexture = m.mainTexture; }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; props[n] = c; }
		public Color GetColor(string n) { return n == "_Color" ? color : props.ContainsKey(n) ? (Color)props[n] : Color.white; }
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { return props.ContainsKey(n) ? (float)props[n] : 0; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public void SetTextureOffset(string n, Vector2 o) { mainTextureOffset = o; }
		/// <summary>
		/// Always true; Unity returns false when the material's shader lacks the property.
		/// </summary>
		public bool HasProperty(string n) { return true; }
	}
	public class PhysicMaterial : Object { }
	public class Font : Object { }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public bool receiveShadows;
		public Rendering.ShadowCastingMode shadowCastingMode;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Shares one material with material; in Unity, reading material makes a per-renderer copy,
		/// so the two differ after that.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 1, startWidth = 1, endWidth = 1; public void Clear() { } }
	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
		public int numPositions { get { return positionCount; } set { positionCount = value; } }
		public void SetVertexCount(int n) { positionCount = n; }
		public void SetPosition(int i, Vector3 p) { points[i] = p; }
		public Vector3 GetPosition(int i) { return points[i]; }
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
		public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
	}
	public class MeshFilter : Component { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
		public Font font;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public float lineSpacing = 1, offsetZ, tabSize = 4;
		public bool richText = true;
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public int samples, channels = 1, frequency = 44100;
		public static AudioClip Create(string name, int samples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = samples, channels = channels, frequency = frequency }; }
	}
	/// <summary>Holds what it plays; a clip ends after its length of game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause, ignoreListenerVolume;
		public float priority;
		float startedAt = -1;
		public AudioClip lastPlayed;
		public bool isPlaying { get { return startedAt >= 0 && (loop || clip == null || Time.time - startedAt < clip.length / Math.Max(pitch, 0.01f)); } }
		public void Play() { startedAt = Time.time; lastPlayed = clip; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float d) { Play(); }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; }
		public void PlayOneShot(AudioClip c, float v) { lastPlayed = c; }
		public void Stop() { startedAt = -1; }
		public void Pause() { startedAt = -1; }
		/// <summary>
		/// Pause clears the start time like Stop, so this restarts the clip from its start; Unity
		/// resumes where it paused.
		/// </summary>
		public void UnPause() { Play(); }
		/// <summary>
		/// Plays nothing; Unity creates a temporary object with an audio source at the point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) { }
	}
	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

	public class RuntimeAnimatorController : Object { }
	public class AnimationClip : Object { public float length = 1; public bool legacy; public WrapMode wrapMode; }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer, StopAll }
	public struct AnimatorStateInfo
	{
		internal string stateName; internal float time;
		public float normalizedTime { get { return time; } }
		/// <summary>
		/// Always 1 in this stub; Unity reports the state's own length.
		/// </summary>
		public float length { get { return 1; } }
		public bool IsName(string n) { return stateName == n || (stateName != null && stateName.EndsWith("." + n)); }
		public int fullPathHash { get { return Animator.StringToHash(stateName ?? ""); } }
		public int shortNameHash { get { return fullPathHash; } }
		public int nameHash { get { return fullPathHash; } }
	}
	/// <summary>Keeps parameters, triggers and the state played last.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public bool applyRootMotion;
		public bool isInitialized { get { return gameObject.activeInHierarchy; } }
		public string state = "";
		float stateStart;
		public List<string> triggers = new List<string>();
		/// <summary>
		/// Uses the .NET string hash, not Unity's own hash, so the value can differ from Unity's.
		/// </summary>
		public static int StringToHash(string n) { return n.GetHashCode(); }
		public void SetTrigger(string n) { triggers.Add(n); parameters[n] = true; }
		public void ResetTrigger(string n) { parameters[n] = false; }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && (bool)v; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) { object v; return parameters.TryGetValue(n, out v) ? (int)v : 0; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) ? (float)v : 0; }
		public void Play(string s) { Play(s, -1, 0); }
		public void Play(string s, int layer) { Play(s, layer, 0); }
		public void Play(string s, int layer, float t) { state = s; stateStart = Time.time - t; }
		public void CrossFade(string s, float d) { Play(s); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, time = Time.time - stateStart }; }
		public void Rebind() { }
	}
	public class AnimationState { public string name; public float speed = 1, time, normalizedTime, length = 1; public WrapMode wrapMode; public bool enabled; public AnimationClip clip; }
	/// <summary>The legacy animation component: plays a clip by name for the clip's length.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		string playing; float startedAt;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// An unknown name gets a new state added; Unity returns null for a name with no clip.
		/// </summary>
		public AnimationState this[string n] { get { AnimationState s; if (!states.TryGetValue(n, out s)) states[n] = s = new AnimationState { name = n }; return s; } }
		public bool isPlaying { get { return playing != null && Time.time - startedAt < this[playing].length; } }
		public bool IsPlaying(string n) { return isPlaying && playing == n; }
		public bool Play() { return Play(clip == null ? "default" : clip.name); }
		public bool Play(string n) { playing = n; startedAt = Time.time; return true; }
		public bool Play(string n, PlayMode m) { return Play(n); }
		public bool Play(PlayMode m) { return Play(); }
		public void CrossFade(string n) { Play(n); }
		public void PlayQueued(string n) { Play(n); }
		public void Stop() { playing = null; }
		public void Stop(string n) { if (playing == n) playing = null; }
		public void Rewind() { startedAt = Time.time; }
		public void Sample() { }
		/// <summary>
		/// Always a new clip with that name; Unity returns null when no clip is added under it.
		/// </summary>
		public AnimationClip GetClip(string n) { return new AnimationClip { name = n }; }
		public void AddClip(AnimationClip c, string n) { this[n].clip = c; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	/// <summary>Keeps whether it plays and what it emitted.</summary>
	public class ParticleSystem : Component
	{
		bool playing;
		public int emitted;
		public bool loop;
		public float startSize = 1, startSpeed = 1, startLifetime = 1, duration = 1, emissionRate = 10, playbackSpeed = 1;
		public Color startColor = Color.white;
		public bool playOnAwake = true;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool enableEmission { get { return emission.enabled; } set { EmissionModule e = emission; e.enabled = value; } }
		EmissionModule em;
		public EmissionModule emission { get { return em ?? (em = new EmissionModule()); } }
		public MainModule main { get { return new MainModule { system = this }; } }
		public int particleCount { get { return playing ? emitted : 0; } }
		public void Play() { playing = true; }
		public void Play(bool children) { Play(); }
		public void Stop() { playing = false; }
		public void Stop(bool children) { Stop(); }
		public void Pause() { playing = false; }
		public void Clear() { emitted = 0; }
		public void Clear(bool children) { Clear(); }
		public void Emit(int n) { emitted += n; }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool children) { return playing; }
		/// <summary>
		/// Does nothing, and GetParticles below always reports 0; Unity advances the simulation and
		/// returns the live particles.
		/// </summary>
		public void Simulate(float t) { }
		public int GetParticles(Particle[] p) { return 0; }
		public void SetParticles(Particle[] p, int n) { }
		public class EmissionModule { public bool enabled = true; public float rateOverTime = 10; public MinMaxCurve rate; }
		public struct MainModule { internal ParticleSystem system; public float duration { get { return system.duration; } set { system.duration = value; } } public bool loop { get { return system.loop; } set { system.loop = value; } } public MinMaxGradient startColor { get; set; } public MinMaxCurve startSize { get; set; } public MinMaxCurve startLifetime { get; set; } public MinMaxCurve startSpeed { get; set; } public float simulationSpeed { get; set; } }
		public struct MinMaxCurve { public float constant; public MinMaxCurve(float c) { constant = c; } public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); } }
		public struct MinMaxGradient { public Color color; public MinMaxGradient(Color c) { color = c; } public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); } }
		public struct Particle { public Vector3 position, velocity; public float lifetime, startLifetime, size; public Color32 color; }
	}
	public class ParticleSystemRenderer : Renderer { }
	public class ParticleEmitter : Component { public bool emit; }
	public class ParticleRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	/// <summary>An orthographic mapping between screen pixels and the world.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }
		/// <summary>
		/// Writes are ignored; Unity stores the aspect ratio it is given.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		/// <summary>
		/// Always maps orthographically from the camera position, ignoring rotation, rect and the
		/// orthographic flag; Unity uses a perspective projection when orthographic is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
		/// <summary>
		/// The direction is always world forward, not the camera's own facing as in Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
		public void Render() { }
	}
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }
	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement { public Texture texture; public Color color; }
	public class GUIText : GUIElement { public string text; }
	public class ScriptableObject : Object { public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); } }

	// ---- inspector attributes: no effect here ----
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type u) { m_Type0 = t; m_Type1 = u; }
	}
}
