/*
 * Shows a text bubble that tracks a target through FollowTransformUIObject when one is attached,
 * and hides it either at once or after its hide animation. Awake caches components and then
 * deactivates the object, so the bubble starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour {
	[SerializeField]
	Text _speechText;
	Animation _animation;
	Transform _transform;
	FollowTransformUIObject _follow;

	void Awake() {
		_transform = transform;
		_animation = GetComponentInChildren<Animation>();

		_follow = GetComponent<FollowTransformUIObject>();

		Hide(); 
	}

	public void ShowText(GameObject target, string message) {
		_speechText.text = message;
		_transform.gameObject.SetActive(true);

		if (_follow != null) {
			_follow.Follow(target.transform);
		}
	}

	public void Hide(bool animated) {
		if (animated) {
			if (_animation) {
				_animation.Play("SpeechBubbleHide");
				// Unity's Invoke finds the parameterless Hide by name and runs it once the clip's
				// length has elapsed.
				Invoke("Hide", _animation["SpeechBubbleHide"].length);
			}
			else Hide();
		}
		else Hide();
	}

	void Hide() {
		_transform.gameObject.SetActive(false);
	}
}
