/*
 * Moves a CanvasGroup's alpha toward a target at speed units per second. FadeIn and FadeOut first
 * jump the alpha to the opposite end, so each fade starts from 0 or 1.
 */
using UnityEngine;

public class CanvasFade : MonoBehaviour {

	public CanvasGroup targetGroup;

	public float speed = 2.0f;
	
	float _targetAlpha = 1.0f;

	public void SetAlpha(float alpha)
	{
		if (targetGroup != null)
		{
			targetGroup.alpha = alpha;
		}
	}

	public void FadeIn()
	{
		SetAlpha(0);
		_targetAlpha = 1.0f;
	}
	public void FadeOut()
	{
		SetAlpha(1f);
		_targetAlpha = 0f;
	}


	void LateUpdate()
	{
		if (targetGroup != null)
		{
			// Within float.Epsilon the alpha is snapped exactly to the target.
			if (Mathf.Abs(targetGroup.alpha - _targetAlpha) > float.Epsilon)
			{
				// At speed 2 a full fade from 0 to 1 takes half a second.
				targetGroup.alpha = Mathf.MoveTowards(targetGroup.alpha, _targetAlpha, Time.deltaTime * speed);
			}
			else
			{
				targetGroup.alpha = _targetAlpha;
			}
		}
	}
}
