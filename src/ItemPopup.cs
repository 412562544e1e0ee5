/*
 * Shows a picture of an item the player interacts with by sliding this panel up to its local
 * origin, with free-look camera control turned off while it is shown. A PlayerInteractEvent loads
 * the sprite from Resources by object name. Once the slide-in ends, a mouse click slides the panel
 * back down, restores the camera, raises OnPoUpEnd and fires FinishInteractItem. Handphone items
 * are not slid in on interaction; a HandphoneDialogEvent slides the panel in at half scale and,
 * when the dialog ends, allows closing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class ItemPopup : MonoBehaviour
{

    public Image image;
    private bool canBeClosed;
    private bool canBeClicked;
    public FreeLookCam FreeLookCam;
    public Animator animator;
    public HandphoneDialog handphoneDialog;

    public delegate void PopUpCellPhone();

    public event PopUpCellPhone OnPoUpEnd;

    private void Start()
    {
        imageYSize = image.sprite.bounds.size.y / 2;
        // Parks the image three screen heights below, well out of view until it is slid in.
        image.transform.position = new Vector3(image.transform.position.x, -Screen.height * 3, image.transform.position.z);

        canBeClosed = false;
        canBeClicked = true;
        EventManager.Instance.AddListenerOnce<PlayerInteractEvent>(PlayerInteraction);
        EventManager.Instance.AddListener<HandphoneDialogEvent>(HandphoneEvent);
    }

    private static readonly string ITEM_SPRITE_PATH = "Sprites/Items/";

    private float imageYSize;
    private Item currentItem;
    
    public void OpenObjectAnimation()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (canBeClosed && Input.GetMouseButtonDown(0))
        {
            // Cleared before closing so that further clicks during the one-second slide-out do
            // nothing.
            canBeClosed = false;
            CloseItem();
        }
    }
    
    private void PlayerInteraction(PlayerInteractEvent e)
    {
        // Ignored while a popup is open or closing. canBeClicked stays false from here until
        // FinalizeCloseItem.
        if (!canBeClosed && canBeClicked)
        {
            currentItem = e.MyItem;
            if (e.ShowImage)
            {
                canBeClicked = false;
                FreeLookCam.enabled = false;
                image.sprite = Resources.Load<Sprite>(ITEM_SPRITE_PATH + e.ObjectName);
                if (e.ObjectName != "Handphone")
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    var sequence = DOTween.Sequence();

                    sequence.Append(transform.DOLocalMoveY(0f, 1f).SetEase(Ease.OutSine))
                        .OnComplete(ReadyToCloseItem);
                }
            }
        }
    }

    private void CloseItem()
    {
        transform.DOLocalMoveY(-Screen.height * 3, 1f).SetEase(Ease.InSine)
            .OnComplete(FinalizeCloseItem);
    }

    private void ReadyToCloseItem()
    {
        canBeClosed = true;
    }

    private void FinalizeCloseItem()
    {
        image.sprite = null;
        canBeClosed = false;
        FreeLookCam.enabled = true;
        canBeClicked = true;
        if (OnPoUpEnd != null)
        {
            OnPoUpEnd();
        }

        EventManager.Instance.TriggerEvent(new FinishInteractItem(currentItem));
    }

    private void HandphoneEvent(HandphoneDialogEvent e)
    {
        if (e.IsStart)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            var sequence = DOTween.Sequence();
            sequence.Append(transform.DOLocalMoveY(0f, 1f).SetEase(Ease.OutSine));
        }
        else
        {
            ReadyToCloseItem();
        }
    }
}
