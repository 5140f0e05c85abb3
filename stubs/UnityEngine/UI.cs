// Engine stand-in (UnityEngine.UI, .EventSystems, .Events): UI components as plain state holders;
// UnityEvent really calls its listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 a);
	public delegate void UnityAction<T0, T1>(T0 a, T1 b);
	public abstract class UnityEventBase
	{
		/// <summary>The event an instantiated copy gets: the same listeners, with those on copied objects pointing at the copies.</summary>
		internal UnityEventBase Copy(Func<object, object> remap) { var e = (UnityEventBase)MemberwiseClone(); e.Retarget(remap); return e; }
		internal virtual void Retarget(Func<object, object> remap) { }
		internal static T Retarget<T>(T call, Func<object, object> remap) where T : class
		{
			var d = (Delegate)(object)call;
			object to = d.Target == null ? null : remap(d.Target);
			if (to == d.Target && to != null && to.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
			{
				// A lambda: its copy captures the copies of the objects it captured.
				to = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d.Target, null);
				bool changed = false;
				foreach (FieldInfo f in to.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(to), m = v == null ? null : remap(v);
					if (m != v) { f.SetValue(to, m); changed = true; }
				}
				if (!changed) to = d.Target;
			}
			return to == d.Target ? call : (T)(object)Delegate.CreateDelegate(typeof(T), to, d.Method);
		}
	}
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		internal override void Retarget(Func<object, object> remap) { calls = calls.ConvertAll(a => Retarget(a, remap)); }
		public void AddListener(UnityAction a) { calls.Add(a); }
		public void RemoveListener(UnityAction a) { calls.Remove(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		/// <summary>
		/// Listeners set up outside code never exist in this stub, so this is always 0; in Unity it
		/// counts them.
		/// </summary>
		public int GetPersistentEventCount() { return 0; }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		internal override void Retarget(Func<object, object> remap) { calls = calls.ConvertAll(a => Retarget(a, remap)); }
		public void AddListener(UnityAction<T0> a) { calls.Add(a); }
		public void RemoveListener(UnityAction<T0> a) { calls.Remove(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public float scaleFactor = 1;
		public bool overrideSorting;
		/// <summary>
		/// Empty here, while Unity updates the layout and geometry of every canvas.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}
	public class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true, blocksRaycasts = true, ignoreParentGroups; }
	/// <summary>
	/// The alpha passed in is ignored and GetAlpha always gives 1, unlike Unity, which stores and
	/// renders it.
	/// </summary>
	public class CanvasRenderer : Component { public void SetAlpha(float a) { } public float GetAlpha() { return 1; } }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour
	{
		static EventSystem cur;
		public static EventSystem current { get { if (cur == null) cur = FindObjectOfType<EventSystem>(); return cur; } set { cur = value; } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; }
		public void SetSelectedGameObject(GameObject g, BaseEventData d) { currentSelectedGameObject = g; }
		/// <summary>
		/// Always false in this stub, as there is no pointer; Unity tests the pointer against UI
		/// objects.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int id) { return false; }
	}
	public class BaseEventData { public BaseEventData(EventSystem s) { } public GameObject selectedObject; }
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem s) : base(s) { }
		public Vector2 position, delta, pressPosition;
		public GameObject pointerEnter, pointerPress, pointerDrag;
		public int pointerId, clickCount;
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData e); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData e); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		/// <summary>
		/// Unity fades the renderer's alpha over d seconds and leaves color alone; this stub writes
		/// the alpha into color at once. CrossFadeColor likewise ignores d and useAlpha here.
		/// </summary>
		public void CrossFadeAlpha(float a, float d, bool ignoreTimeScale) { color.a = a; }
		public void CrossFadeColor(Color c, float d, bool ignoreTimeScale, bool useAlpha) { color = c; }
		public void SetAllDirty() { }
		public void SetNativeSize() { }
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }
	public class Text : MaskableGraphic
	{
		string t = "";
		public string text { get { return t; } set { t = value ?? ""; } }
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool resizeTextForBestFit, supportRichText = true;
		public int resizeTextMinSize, resizeTextMaxSize;
		public float lineSpacing = 1;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		/// <summary>
		/// A rough guess rather than Unity's measured glyph layout: a text of 4 characters at size
		/// 14 gives 4 × 14 × 0.5 = 28.
		/// </summary>
		public float preferredWidth { get { return t.Length * fontSize * 0.5f; } }
		public float preferredHeight { get { return fontSize; } }
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite, overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1;
		public bool fillClockwise = true, preserveAspect;
		public int fillOrigin;
	}
	public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
	public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
	public class RectMask2D : UIBehaviour { }
	public class Shadow : UIBehaviour { public Color effectColor = Color.black; public Vector2 effectDistance = new Vector2(1, -1); public bool useGraphicAlpha = true; }
	public class Outline : Shadow { }

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool interactable = true;
		public Transition transition;
		public Graphic targetGraphic;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public SpriteState spriteState;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
		public bool IsInteractable() { return interactable; }
		public Navigation navigation = Navigation.defaultNavigation;
		// Only explicit navigation is followed: there is no layout to search automatically.
		Selectable Nav(Selectable s) { return navigation.mode == Navigation.Mode.Explicit ? s : null; }
		public Selectable FindSelectableOnDown() { return Nav(navigation.selectOnDown); }
		public Selectable FindSelectableOnUp() { return Nav(navigation.selectOnUp); }
		public Selectable FindSelectableOnLeft() { return Nav(navigation.selectOnLeft); }
		public Selectable FindSelectableOnRight() { return Nav(navigation.selectOnRight); }
		public virtual void OnPointerDown(PointerEventData e) { }
		public virtual void OnPointerUp(PointerEventData e) { }
		public virtual void OnSelect(BaseEventData e) { }
	}
	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f }; } }
	}
	public struct SpriteState { public Sprite highlightedSprite, pressedSprite, disabledSprite; }
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		public ToggleGroup group;
		bool on;
		/// <summary>
		/// Unlike Unity, the group is ignored, so other toggles in it are not switched off, and the
		/// graphic is enabled or disabled rather than faded.
		/// </summary>
		public bool isOn { get { return on; } set { if (on == value) return; on = value; if (graphic != null) graphic.enabled = on; onValueChanged.Invoke(on); } }
		public void OnPointerClick(PointerEventData e) { if (interactable) isOn = !isOn; }
	}
	public class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1;
		public bool wholeNumbers;
		public RectTransform fillRect, handleRect;
		float v;
		public float value { get { return v; } set { float n = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(v); } }
		public float normalizedValue { get { return Mathf.InverseLerp(minValue, maxValue, v); } set { value = Mathf.Lerp(minValue, maxValue, value); } }
	}
	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float size = 0.2f;
		public int numberOfSteps;
		float v;
		/// <summary>
		/// numberOfSteps is ignored here, whereas Unity snaps the value to that many steps.
		/// </summary>
		public float value { get { return v; } set { float n = Mathf.Clamp01(value); if (n == v) return; v = n; onValueChanged.Invoke(v); } }
	}
	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public float decelerationRate = 0.135f, scrollSensitivity = 1, elasticity = 0.1f;
		public Scrollbar horizontalScrollbar, verticalScrollbar;
		public Vector2 velocity;
		Vector2 pos;
		/// <summary>
		/// The value is only stored, and the event fires even when it is unchanged; Unity derives
		/// it from the content's position and moves the content when it is set.
		/// </summary>
		public Vector2 normalizedPosition { get { return pos; } set { pos = value; onValueChanged.Invoke(pos); } }
		public float horizontalNormalizedPosition { get { return pos.x; } set { normalizedPosition = new Vector2(value, pos.y); } }
		public float verticalNormalizedPosition { get { return pos.y; } set { normalizedPosition = new Vector2(pos.x, value); } }
		public void StopMovement() { velocity = Vector2.zero; }
	}
	/// <summary>Holds the text typed; the host's "type" command sets it and ends the edit.</summary>
	public class InputField : Selectable, IPointerClickHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public enum InputType { Standard, AutoCorrect, Password }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public OnChangeEvent onValueChange { get { return onValueChanged; } }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Text textComponent;
		public Graphic placeholder;
		public ContentType contentType;
		public InputType inputType;
		public LineType lineType;
		public CharacterValidation characterValidation;
		public TouchScreenKeyboardType keyboardType;
		public int characterLimit, caretPosition, selectionAnchorPosition, selectionFocusPosition;
		public bool readOnly, shouldHideMobileInput;
		public char asteriskChar = '*';
		string t = "";
		public bool isFocused { get; private set; }
		public string text
		{
			get { return t; }
			set
			{
				string n = value ?? "";
				// Only the length limit is applied; unlike Unity, contentType and
				// characterValidation never reject characters.
				if (characterLimit > 0 && n.Length > characterLimit) n = n.Substring(0, characterLimit);
				if (n == t) return;
				t = n;
				if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string(asteriskChar, n.Length) : n;
				onValueChanged.Invoke(t);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
		public void MoveTextEnd(bool shift) { caretPosition = t.Length; }
		public void ForceLabelUpdate() { }
		public void OnPointerClick(PointerEventData e) { isFocused = true; }
		/// <summary>Types a whole text and ends the edit, as a user would.</summary>
		public void Type(string value) { isFocused = true; text = value; isFocused = false; onEndEdit.Invoke(t); }
	}
	public class Dropdown : Selectable
	{
		public class OptionData { public string text; public Sprite image; public OptionData() { } public OptionData(string t) { text = t; } }
		public class DropdownEvent : UnityEvent<int> { }
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		int v;
		/// <summary>
		/// Unlike Unity, the value is not clamped to the range of options and no caption is
		/// refreshed.
		/// </summary>
		public int value { get { return v; } set { if (v == value) return; v = value; onValueChanged.Invoke(v); } }
		public void AddOptions(List<string> o) { foreach (string s in o) options.Add(new OptionData(s)); }
		public void ClearOptions() { options.Clear(); }
	}
	public abstract class LayoutGroup : UIBehaviour { public RectOffset padding = new RectOffset(); public TextAnchor childAlignment; }
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight; }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
		public enum Axis { Horizontal, Vertical }
		public Vector2 cellSize = new Vector2(100, 100), spacing;
		public Constraint constraint;
		public int constraintCount = 2;
		public Corner startCorner;
		public Axis startAxis;
	}
	public class ContentSizeFitter : UIBehaviour { public enum FitMode { Unconstrained, MinSize, PreferredSize } public FitMode horizontalFit, verticalFit; }
	public class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
	public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); public float matchWidthOrHeight; }
	public class GraphicRaycaster : UIBehaviour { }
	/// <summary>
	/// An empty body: no layout group or fitter ever arranges or sizes children in this stub,
	/// unlike Unity.
	/// </summary>
	public sealed class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform r) { } }
}

namespace UnityEngine
{
	public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; } }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public class TouchScreenKeyboard
	{
		public string text = "";
		public bool active, done;
		public static bool hideInput;
		public static bool isSupported { get { return false; } }
		/// <summary>
		/// No keyboard is shown and nothing is ever typed into it; isSupported is always false
		/// here.
		/// </summary>
		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text, active = true }; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t) { return Open(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t, bool a, bool b, bool c) { return Open(text); }
	}
}
