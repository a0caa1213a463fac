/*
 * Camera singleton that records its starting transform on Awake and plays the claw zoom clips on
 * its Animation component. Reset stops the animation and restores that transform.
 */
#define DEBUG_LEVEL_ERROR 

using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PerspectiveUICamera : MonoSingleton<PerspectiveUICamera>
{
    public AnimationClip clawZoomInClip;
    public AnimationClip clawZoomOutClip;

    Animation _animation;
    TransformCopy _originalTransform;
	

	void Awake()
    {
        _originalTransform = transform.Copy();
		_animation = GetComponent<Animation>();
	}

    public void Reset()
    {
        _animation.Stop();
        transform.SetFromCopy(_originalTransform);
    }

    public void PlayClawZoomIn()
    {
        _animation.Play(clawZoomInClip.name);
    }

    public void PlayClawZoomOut()
    {
        _animation.Play(clawZoomOutClip.name);
    }
}
