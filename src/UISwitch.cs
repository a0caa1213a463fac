using UnityEngine;
using UnityEngine.UI;

// simple switch UI component that lets you tween position and background color
// between on and off states, allowing you to edit states on the fly.
public class UISwitch : MonoBehaviour {
	public Image background;
	public Color onBackgroundColor, offBackgroundColor;
	public Image switchImage;
	public Vector3 offPosition, onPosition;
	/// <summary>
	/// Visuals change only when State is assigned, so the look set in the inspector stays until
	/// then.
	/// </summary>
	bool _state = false;

	public bool State {
		get { return _state; }
		set { _state = value; UpdateState(); }
	}

	public bool Switch() {
		State = !State;
		return State;
	}

	void UpdateState() {
		if (background != null) 
			background.color = (_state ? onBackgroundColor : offBackgroundColor);
		if (switchImage != null) 
			switchImage.rectTransform.anchoredPosition = (_state ? onPosition : offPosition);
	}
}
