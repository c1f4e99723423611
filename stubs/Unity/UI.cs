// Stand-in for the Unity engine (UnityEngine.UI): graphics, text, buttons, toggles, input fields, scroll rects and layout components, as state and events. Not the engine; no drawing or sound.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public Vector2 generationExtents;
		public TextAnchor textAnchor;
		public Color color;
	}

	// Measures text with a fixed glyph width of half the font size, wrapping at the extents' width.
	public class TextGenerator
	{
		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			int longest = 0;
			foreach (string line in (str ?? "").Split('\n'))
			{
				longest = Math.Max(longest, line.Length);
			}
			return longest * settings.fontSize * 0.5f;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			float glyph = settings.fontSize * 0.5f;
			int perLine = settings.generationExtents.x >= glyph ? (int)(settings.generationExtents.x / glyph) : int.MaxValue;
			int lines = 0;
			foreach (string line in (str ?? "").Split('\n'))
			{
				lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
			}
			return lines * settings.fontSize * settings.lineSpacing;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		private float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }

		public void SetNativeSize()
		{
			if (sprite != null && sprite.rect.width > 0f)
			{
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			}
		}
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
		public int fontSize { get; set; } = 14;

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			// Line spacing is fixed at 1 here, whereas Unity takes the Text's own lineSpacing.
			return new TextGenerationSettings { fontSize = fontSize, lineSpacing = 1f, generationExtents = extents, textAnchor = alignment, color = color };
		}
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}

	// A press reaches onClick only while the button is active, enabled and interactable.
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool on;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn { get { return on; } set { if (on != value) { on = value; onValueChanged.Invoke(value); } } }
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string value = "";
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		/// <summary>
		/// onEndEdit is never raised in this stub, since nothing ends an edit; Unity raises it when
		/// the user finishes editing.
		/// </summary>
		public string text { get { return value; } set { string v = value ?? ""; if (this.value != v) { this.value = v; onValueChanged.Invoke(v); } } }
	}

	// The options are not kept, so any value is taken as it is given.
	public class Dropdown : Selectable
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		private int current;
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public int value { get { return current; } set { if (current != value) { current = value; onValueChanged.Invoke(value); } } }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		/// <summary>
		/// Setting normalizedPosition only stores it and moves no content, unlike Unity, which
		/// scrolls the content to match.
		/// </summary>
		public Vector2 normalizedPosition { get; set; }
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout { get; set; }
		public float minWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
	}

	/// <summary>
	/// No layout group or ContentSizeFitter here places or sizes anything; in Unity they arrange
	/// and resize the children.
	/// </summary>
	public class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public int constraintCount { get; set; } = 2;
	}

	public class ContentSizeFitter : UIBehaviour
	{
	}

	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
	}
}
