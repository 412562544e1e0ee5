/*
 * Exposes the player's interaction and dialogue hooks. Interact raises OnInteracting with the
 * given type for any subscribers, and TellDialogue shows text through the PopUpText found among
 * the player's children at start.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour
{

    public enum InteractionType
    {
        Interact = 0, TakeItem = 1, Scared = 2
    }

    public delegate void _OnInteracting(InteractionType type);

    public event _OnInteracting OnInteracting;

    Transform _Transform;
    Health _Health;
    PopUpText _DialogueText;

    // Use this for initialization
    void Start()
    {
        _Transform = transform;
        _Health = GetComponent<Health>();
        _DialogueText = GetComponentInChildren<PopUpText>();
    }

    public void Interact(InteractionType type)
    {
        if (OnInteracting != null)
            OnInteracting(type);
    }

    public void TellDialogue(string dialogue)
    {
        _DialogueText.StartPopUp(dialogue);
    }

}
