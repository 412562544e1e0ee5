/*
 * Jitters this transform in X and Y around its starting position for ShakeDuration, then puts it
 * back. Shake starts the coroutine only when _IsShaking is false, and one shake runs at Start. The
 * static Instance property finds the first CameraShake in the scene and caches it on first use.
 */
using UnityEngine;

using System;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    private static CameraShake _Instance;
    private Transform _Transform;
    private Vector3 _OriginalPosition;
    private bool _IsShaking;
    private IEnumerator _ShakeEnumerator;
    public float ShakeDuration = 0.2f;
    public float Magnitude = 1.0f;

    public static CameraShake Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<CameraShake>();
            }

            return _Instance;
        }
    }

    void Start()
    {
        _Transform = transform;
        Shake();
    }

    IEnumerator Shake(float duration, float magnitude) 
    {
        _OriginalPosition = _Transform.position;

        yield return null;

        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

			float percentComplete = elapsed / duration;         
			// Damper stays 1 for the first 75% of the duration and then falls linearly to 0. For
			// example, at 0.9 complete, 4*0.9-3 = 0.6, so damper is 0.4.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = UnityEngine.Random.Range(-1.0f, 1.0f) ;
			float y = UnityEngine.Random.Range(-1.0f, 1.0f) ;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			_Transform.position = new Vector3(_OriginalPosition.x + x, 
                                              _OriginalPosition.y + y, 
                                              _OriginalPosition.z);

            yield return null;
        }

        yield return null;

        // Restoring the saved position and clearing _IsShaking lets the next Shake call start a
        // new shake.
        _Transform.position = _OriginalPosition;
        _IsShaking = false;
	}
	
    public void Shake()
    {
        if (_IsShaking == true)
        {
            return;
        }

        _IsShaking = true;

        _ShakeEnumerator = Shake(ShakeDuration, Magnitude);
        StartCoroutine(_ShakeEnumerator);
	}
}
