/*
 * Tracks whether a ghost is in view of the main camera through this object and announces changes
 * through the event manager. Each frame it checks that the object is inside the viewport and in
 * front of the camera, then casts a ray toward it. If the first collider hit is tagged Ghost,
 * SeeGhostEvent is raised; anything else blocking the ray, leaving the view or disabling the
 * object raises UnseeGhostEvent. IsVisible keeps each event from repeating every frame.
 */
using UnityEngine;

public class FearedObject : MonoBehaviour
{
    public bool IsVisible = false;
    public bool Hit;
    // Use this for initialization
    void Start()
    {
        IsVisible = false;
    }
    void OnDisable()
    {
        Hit = false;
        if (IsVisible)
        {
            // The null check lets the object be disabled without raising the event when no event
            // manager instance exists.
            if(EventManager.Instance != null)
                EventManager.Instance.TriggerEvent(new UnseeGhostEvent());

            IsVisible = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
        // Viewport coordinates run from 0 to 1 across the screen, and z is positive in front of
        // the camera. For example, (0.5, 0.5, 10) is centred and visible.
        if (viewPos.z > 0 && viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1)
        {
            Vector3 ray = gameObject.transform.position - Camera.main.transform.position;
            RaycastHit rayHit = new RaycastHit();

            if (Physics.Raycast(Camera.main.transform.position, ray, out rayHit))
            {
                Hit = true;
                if (rayHit.collider.tag == "Ghost")
                {
                    if(!IsVisible)
                    {
                        EventManager.Instance.TriggerEvent(new SeeGhostEvent());
                        IsVisible = true;
                    }
                    
                }
                else
                {
                    if (IsVisible)
                    {
                        EventManager.Instance.TriggerEvent(new UnseeGhostEvent());
                        IsVisible = false;
                    }
                        
                }
            }
        }
        else
        {
            Hit = false;
            if (IsVisible)
            {
                EventManager.Instance.TriggerEvent(new UnseeGhostEvent());
                IsVisible = false;
            }
        }


        if (Hit)
        {
            Vector3 ray = gameObject.transform.position - Camera.main.transform.position;
            Debug.DrawRay(Camera.main.transform.position, ray, Color.green);
        }
    }
}
