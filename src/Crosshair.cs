/*
 * Each frame, casts a ray forward from the crosshair, swaps the on-screen cursor sprite by the tag
 * of what it hits, and starts item interactions on left click. Items whose interaction type is
 * none are clicked at once. Line, half-circle and full-circle types open a quick event from
 * QuickEventsManager, which frees the mouse and disables the free-look camera until the event
 * succeeds or the player right-clicks to cancel. isQuickEvent and isClickable block new clicks
 * meanwhile, and currentItem carries the clicked item to the success callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class Crosshair : MonoBehaviour
{
    Camera camera;
    FreeLookCam freecam;
    private static readonly string CURSOR_PATH = "Sprites/Cursor/";
    public string NormalCursor, HandCursor, HandGrabCursor, KeyCursor, LeftMouseCursor, RightMouseCursor, MouseCursor, ScrewCursor, EyeCursor;
    public Image image, RadialImage;
    bool isClickable = true, isRaycasting, isFinishClicking;
    Sprite NormalCursorSprite, HandCursorSprite, EyeCursorSprite, HandGrabCursorSprite;
    public GameObject Tutorial, Cancel;
    Animator TutorialAnimator;
    Item currentItem;

    QuickEventController quickEvent;
    bool isQuickEvent;
    /// <summary>
    /// Assigned in the inspector and toggled around quick events; separate from freecam, which
    /// Start finds above the parent camera and which is used only to stop cursor locking.
    /// </summary>
    public FreeLookCam FreeLookCam;

    void Start() {
        Tutorial.SetActive(false);
        Cancel.SetActive(false);
        TutorialAnimator = Tutorial.GetComponent<Animator>();
        Cursor.visible = false;
        camera = GetComponentInParent<Camera>();
        // Needs a Camera on this object or a parent, and a FreeLookCam above that camera.
        freecam = camera.GetComponentInParent<FreeLookCam>();
        AssignCursorSprite();
        // FinishInteract runs whenever a FinishInteractItem event is triggered, which is what
        // re-enables clicking after a successful interaction.
        EventManager.Instance.AddListener<FinishInteractItem>(FinishInteract);
    }

    void OnDestroy() {
        if (quickEvent != null) {
            // Drops the callback so a live quick event cannot call into this destroyed component.
            quickEvent.OnSuccess -= SuccesInteraction;
        }
    }

    void AssignCursorSprite() {
        // Sprites load from Resources at "Sprites/Cursor/" followed by the inspector name.
        NormalCursorSprite = Resources.Load<Sprite>(CURSOR_PATH + NormalCursor);
        HandCursorSprite = Resources.Load<Sprite>(CURSOR_PATH + HandCursor);
        HandGrabCursorSprite = Resources.Load<Sprite>(CURSOR_PATH + HandGrabCursor);
        EyeCursorSprite = Resources.Load<Sprite>(CURSOR_PATH + EyeCursor);
        image.sprite = NormalCursorSprite;
    }

    void Update() {

        RaycastHit hit;
        // No distance argument, so the ray reaches as far as the physics scene allows.
        if (Physics.Raycast(transform.position, transform.forward, out hit)) {
            if (hit.transform.tag == "Memento" || hit.transform.tag == "Item") {
                Item item = hit.transform.GetComponent<Item>();

                if (item != null && item.Interactable) {
                    if (image.sprite != HandCursorSprite) {
                        image.sprite = HandCursorSprite;
                    }
                    
                    // GetMouseButtonDown is true only on the press frame, so holding the button
                    // starts one interaction.
                    if (Input.GetMouseButtonDown(0) && !isQuickEvent && isClickable) {
                        currentItem = item;
                        if (item.InteractionType == LineTester.LineType.none) {
                            item.Click();
                        } else {
                            // With free-look disabled, shaped interactions are not opened, though
                            // none-type items still click.
                            if(FreeLookCam.enabled)
                                ShowInteraction(item);
                        }
                    }
                }              
            } else if(hit.transform.tag == "Drag") {
                if (Input.GetMouseButton(0)) {
                    // Drag targets change the system cursor texture, not the crosshair image,
                    // whose sprite stays as it was.
                    Cursor.SetCursor(HandCursorSprite.texture, Vector2.zero, CursorMode.Auto);
                }else {
                    Cursor.SetCursor(HandGrabCursorSprite.texture, Vector2.zero, CursorMode.Auto);
                }
            } else {
                //change to default
                if (image.sprite != NormalCursorSprite) {
                    image.sprite = NormalCursorSprite;
                }

                

                if (isRaycasting) {
                    EventManager.Instance.TriggerEvent(new ZoomOutEvent());
                    isRaycasting = false;
                }
            }
        } else {
            //change to default
            if (image.sprite != NormalCursorSprite) {
                image.sprite = NormalCursorSprite;
            }
        }

        if (isQuickEvent) {
            // Cancelling restores the crosshair and camera and destroys the event without clicking
            // the item.
            if (Input.GetMouseButtonDown(1)) {      // cancel
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                isClickable = true;
                image.enabled = true;
                quickEvent.OnSuccess -= SuccesInteraction;
                Destroy(quickEvent.gameObject);
                isQuickEvent = false;

                FreeLookCam.enabled = true;
                Tutorial.SetActive(false);
                Cancel.SetActive(false);
            }
        }
    }
    
    void ShowInteraction(Item item) {
        
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Keeps the free-look camera from relocking the cursor while the player traces the shape.
        freecam.m_LockCursor = false;
        
        isClickable = false;
        image.enabled = false;
        isQuickEvent = true;

        FreeLookCam.enabled = false;
        Cancel.SetActive(true);

        if (item.InteractionType == LineTester.LineType.line) {
            quickEvent = QuickEventsManager.CreateLine(item.StartPosition, item.EndPosition, item.count, item.skipFirst, item.skipLast);
        } else if (item.InteractionType == LineTester.LineType.halfcircle) {
            quickEvent = QuickEventsManager.CreateHalfCircle(item.StartPosition);
        }else if (item.InteractionType == LineTester.LineType.fullcircle) {
            quickEvent = QuickEventsManager.CreateFullCircle(item.StartPosition);
        }

        quickEvent.OnSuccess += SuccesInteraction;
    }

    void SuccesInteraction() {
        // back to crosshair mode
        image.enabled = true;
        Cursor.visible = false;
        FreeLookCam.enabled = true;
        quickEvent.OnSuccess -= SuccesInteraction;
        Destroy(quickEvent.gameObject);
        // Nulled so OnDestroy skips unsubscribing from the destroyed event.
        quickEvent = null;
        isQuickEvent = false;
        // isClickable stays false here; clicks resume only when FinishInteract runs.
        currentItem.Click();
        Cancel.SetActive(false);
    }

    void FinishInteract(FinishInteractItem e) {
        isQuickEvent = false;
        isClickable = true;
        // Relocks the cursor after the interaction and clears the stored item.
        Cursor.lockState = CursorLockMode.Locked;
        currentItem = null;
    }
}
