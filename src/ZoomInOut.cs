/*
 * Smoothly changes the main camera's field of view in response to zoom events, running at most one
 * zoom coroutine at a time.
 */
using System.Collections;
using UnityEngine;

public class ZoomInOut : MonoBehaviour {
    public float ZoomInValue = 30f;
    public float ZoomOutValue = 60f;
    

    IEnumerator Enumerator;

	// Use this for initialization
	void Start () {
        EventManager.Instance.AddListener<ZoomInEvent>(ZoomIn);
        EventManager.Instance.AddListener<ZoomOutEvent>(ZoomOut);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ZoomIn(ZoomInEvent e)
    {
        // Stopping the previous coroutine keeps a zoom in and a zoom out from fighting over the
        // field of view.
        if (Enumerator != null)
            StopCoroutine(Enumerator);

        Enumerator = ZoomInEnumerator();
        StartCoroutine(Enumerator);
    }

    public void ZoomOut(ZoomOutEvent e)
    {
        if (Enumerator != null)
            StopCoroutine(Enumerator);

        Enumerator = ZoomOutEnumerator();
        StartCoroutine(Enumerator);
    }

    IEnumerator ZoomOutEnumerator()
    {
        while(Camera.main.fieldOfView < ZoomOutValue-0.5f)
        {
            // Yielding a float waits one frame. Each frame closes 15% of the gap, so going from 30
            // to 60 takes about 26 frames before passing 59.5.
            yield return .1f;

            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, ZoomOutValue, .15f);
        }
    }

    IEnumerator ZoomInEnumerator()
    {
        while (Camera.main.fieldOfView > ZoomInValue+0.5f)
        {
            yield return .1f;

            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, ZoomInValue, .15f);
        }
    }
}
