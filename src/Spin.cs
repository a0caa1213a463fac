/*
 * Rotates this object continuously while enabled, using a per-frame coroutine started in OnEnable
 * and stopped in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class Spin : MonoBehaviour
{
    public Vector3 speed;
    private Transform _transform;

	// Use this for initialization
	void Awake ()
    {
        _transform = transform;
	}

    void OnEnable()
    {
        StartCoroutine(StartSpinning());
    }

    void OnDisable()
    {
        StopSpinning();
    }

    IEnumerator StartSpinning()
    {
        while (true)
        {
            // Multiplying by deltaTime makes speed degrees per second, so a y of 90 gives a
            // quarter turn each second.
            _transform.Rotate(speed * Time.deltaTime);
            yield return null;
        }
    }

    void StopSpinning()
    {
        StopAllCoroutines();
    }
}
