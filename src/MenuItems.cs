using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// A menu entry that raises OnHover and OnClick when the mouse ray hits its own collider.
/// </summary>
public class MenuItems : MonoBehaviour {

    public string SceneTarget;
    private TextMesh _TextMesh;

    public Vector3 _StartTransform;
    
    [HideInInspector]
    public bool IsChosen;

    public delegate void MouseAction(MenuItems item);
    public event MouseAction OnHover;
    public event MouseAction OnClick;

    private bool isHighlighted;
    private bool isHovering;

    private Color StartColor;

    void Awake()
    {
        isHovering = false;
        _TextMesh = GetComponent<TextMesh>();
        _StartTransform = transform.localScale;
        StartColor = _TextMesh.color;
    }

    public void Highlight()
    {
        DOTween.To(()=> _TextMesh.color, x=> _TextMesh.color = x, new Color(_TextMesh.color.r, _TextMesh.color.g, _TextMesh.color.b, 1), 0.2f);
    }

    public void UnHighlight()
    {
        DOTween.To(()=> _TextMesh.color, x=> _TextMesh.color = x, 
            new Color(_TextMesh.color.r, _TextMesh.color.g, _TextMesh.color.b, 0.3f), 0.2f);
    }

    void Update()
    {
        RaycastHit hit;

        // Yup. We shoot a raytrace from the mouse position on the screen and wait for it to hit.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
        
        Debug.DrawRay(ray.origin, ray.direction, Color.red);
        if(Physics.Raycast(ray, out hit)) { 
            // We check to see if anything was hit. If whatever we hit has a collider, it should be hit by the raytrace.
            Transform objectHit = hit.transform;
            // If the object with the collider is NOT null and is the object under the mouse.
            if (objectHit != null && objectHit == this.transform) {
                // OnHover fires once when hovering begins, not every frame.
                if (isHovering == false) 
                {
                    isHovering = true;
                    if (OnHover != null)
                        OnHover(this);
                }

                // A click counts only while the ray is on this item.
                if (Input.GetMouseButtonDown(0))
                {
                    if (OnClick != null)
                        OnClick(this);
                }
            } 
            else
                isHovering = false;
        } 
        else 
        { 
            isHovering = false;
        }
    }
}
