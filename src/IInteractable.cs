/// <summary>
/// Anything the player can look at to highlight and interact with through InteractionsController.
/// </summary>
public interface IInteractable
{
    void IsBeingHighlighted(bool isHighlighted);
    void OnInteract();
}
