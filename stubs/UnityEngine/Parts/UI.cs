// Plain stand-in for Unity's UI: events, pointer handler interfaces, and the UI components as data
// (Text, Image, CanvasGroup, Canvas); a Button invokes onClick on a left click when interactable, an
// InputField fires onValueChanged when its text changes. Nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public class UnityEvent
	{
		List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in _calls.ToArray())
			{
				call();
			}
		}
	}

	[System.Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			_calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in _calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public InputButton button;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		public virtual bool IsInteractable()
		{
			return interactable;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
			{
				onClick.Invoke();
			}
		}
	}

	public class InputField : Selectable
	{
		[System.Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public Text textComponent;
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		string _text = "";

		// Setting a different text shows it in textComponent and fires onValueChanged.
		public string text
		{
			get { return _text; }
			set
			{
				value = value ?? "";
				if (value == _text)
				{
					return;
				}
				_text = value;
				if (textComponent != null)
				{
					textComponent.text = value;
				}
				onValueChanged.Invoke(value);
			}
		}
	}
}
