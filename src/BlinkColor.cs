/*
 * Cycles an Image through a list of colors at a fixed interval, starting again from the first
 * color each time the component is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BlinkColor : MonoBehaviour {

	public Color[] colors;
	public float swapInterval = 0;
	Image _image = null;
	int _index = 0;
	// Use this for initialization
	void Awake () 
	{
		_image = GetComponent<Image>();
	}

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(BlinkColors());
	}

	IEnumerator BlinkColors()
	{
		// With an empty array the coroutine ends at once and the image keeps its color.
		if (colors.Length > 0)
		{
			_index = 0;
			_image.color = colors[_index];

			while (true)
			{
				yield return new WaitForSeconds(swapInterval);
				// Pre-increment plus modulo wraps the index: with three colors the shown indices
				// run 1, 2, 0, 1.
				_image.color = colors[++_index % colors.Length];
			}
		}
	}
}
