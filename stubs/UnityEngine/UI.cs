// Stand-in of Unity UI and the event system (not a renderer): the controls keep their state and
// raise their events as Unity's do; EventSystem.current tracks the selection; the input module
// presses the selected control on Submit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();
		public static EventSystem current { get { return systems.FirstOrDefault(s => s != null); } }
		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;
		[NonSerialized] GameObject selected;
		public GameObject currentSelectedGameObject { get { return selected; } }
		public bool alreadySelecting { get; private set; }

		void OnEnable() { systems.Add(this); }
		void OnDisable() { systems.Remove(this); }
		void Start() { if (firstSelectedGameObject != null && selected == null) SetSelectedGameObject(firstSelectedGameObject); }

		public void SetSelectedGameObject(GameObject go) { SetSelectedGameObject(go, new BaseEventData()); }
		public void SetSelectedGameObject(GameObject go, BaseEventData data)
		{
			// A nested call made while selecting is dropped silently here, while Unity logs an
			// error for it.
			if (alreadySelecting || go == selected) return;
			alreadySelecting = true;
			if (selected != null) foreach (IDeselectHandler h in selected.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
			selected = go;
			if (go != null) foreach (ISelectHandler h in go.GetComponents<ISelectHandler>()) h.OnSelect(data);
			alreadySelecting = false;
		}
		internal static void ResetAll() { systems.Clear(); }
	}

	public abstract class BaseInputModule : UIBehaviour { }
	public class StandaloneInputModule : BaseInputModule
	{
		public string submitButton = "Submit";
		public bool forceModuleActive;
		/// <summary>
		/// Only Submit is handled here, with no pointer input, move navigation or Cancel, all of
		/// which Unity's module processes from the event system's update.
		/// </summary>
		void Update()
		{
			EventSystem es = GetComponent<EventSystem>();
			if (es == null || es != EventSystem.current || es.currentSelectedGameObject == null || !es.sendNavigationEvents) return;
			if (Input.GetButtonDown(submitButton)) foreach (ISubmitHandler h in es.currentSelectedGameObject.GetComponents<ISubmitHandler>()) h.OnSubmit(new BaseEventData());
		}
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }
	// The component a scene uses to call script methods on pointer events.
	public class EventTrigger : MonoBehaviour
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		/// <summary>
		/// The trigger implements no handler interfaces, so its entries fire only through Raise,
		/// while Unity's EventTrigger receives each event type as a handler itself.
		/// </summary>
		public void Raise(EventTriggerType type, BaseEventData data) { foreach (Entry e in triggers.ToArray()) if (e.eventID == type) e.callback.Invoke(data); }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public bool resizeTextForBestFit;
		public int resizeTextMinSize = 10, resizeTextMaxSize = 40;
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Type type;
		public float fillAmount = 1;
	}
	public class RawImage : MaskableGraphic { public Texture texture; }

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor;
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f) }; } }
	}
	public struct SpriteState { public Sprite highlightedSprite; }
	[Serializable]
	public class AnimationTriggers
	{
		public string highlightedTrigger = "Highlighted";
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public SpriteState spriteState;
		public AnimationTriggers animationTriggers = new AnimationTriggers();
		public Graphic targetGraphic;
		public bool interactable = true;
		/// <summary>
		/// Only the flag and enabled are checked here, while Unity also turns interaction off under
		/// a CanvasGroup whose interactable is false.
		/// </summary>
		public bool IsInteractable() { return interactable && enabled; }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		void Press() { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		[SerializeField] bool m_IsOn = true;
		public bool isOn
		{
			get { return m_IsOn; }
			// The check graphic is hidden by disabling it, while Unity keeps it enabled and fades
			// its alpha; there is also no toggle group to switch other toggles off.
			set { if (m_IsOn == value) return; m_IsOn = value; if (graphic != null) graphic.enabled = value; onValueChanged.Invoke(value); }
		}
		void Press() { if (isActiveAndEnabled && IsInteractable()) isOn = !isOn; }
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		[SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
		[SerializeField] bool m_WholeNumbers;
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value); } }
		void Set(float input)
		{
			float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public float matchWidthOrHeight;
	}
	public class GraphicRaycaster : UIBehaviour { }
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
	}
}
