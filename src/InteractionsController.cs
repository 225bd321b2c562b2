using UnityEngine;

/// <summary>
/// Each frame, casts a ray from the screen centre to highlight the IInteractable it hits, and calls
/// OnInteract when F is released.
/// </summary>
public class InteractionsController : MonoBehaviour
{
    [SerializeField] private Camera _camera;
    [SerializeField] private float _interactRange = 5;

    [Header("Debug Options")]
    [SerializeField] private bool ToggleDebug;

    private Vector3 _screenCenter;

    private IInteractable currentInteractable;

    private void Update()
    {
        // Recomputed every frame so the ray stays centred if the window is resized. Integer
        // division can make it half a pixel off.
        _screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        CastInteractionRay();

        CheckForImput();
    }

    private void CastInteractionRay()
    {
        // Center of the screen (adjust if necessary for specific UI offset)
        Vector3 centerPosition = _screenCenter;

        // Create a ray from the center of the screen
        Ray ray = _camera.ScreenPointToRay(centerPosition);
        // Only the collider hit first counts, and only an IInteractable on that same GameObject is
        // found, not one on a parent.
        IInteractable interactable = Physics.Raycast(ray, out RaycastHit hit, _interactRange) ? hit.collider.gameObject.GetComponent<IInteractable>() : null;

        if (ToggleDebug) Debug.DrawRay(ray.origin, ray.direction * _interactRange, Color.red);

        // If the object is interactable
        if (interactable != null)
        {
            if (currentInteractable == null || currentInteractable != interactable)// if there is no current interactable or it is a different one
            {
                // Unhighlight the previous object if it exists
                if (currentInteractable != null)
                {
                    // Before unhighlighting, checks that the object still exists and is active,
                    // because a destroyed or disabled object can still be held in this reference.
                    MonoBehaviour behaviour = currentInteractable as MonoBehaviour;
                    if (behaviour != null && behaviour.gameObject != null && behaviour.gameObject.activeInHierarchy)
                    {
                        currentInteractable.IsBeingHighlighted(false);
                    }
                }

                // Highlight the new object
                interactable.IsBeingHighlighted(true);
                
                // Update the current interactable
                currentInteractable = interactable;
            }
        }
        else
        {
            // If the current object is no longer valid
            if (currentInteractable != null)
            {
                MonoBehaviour behaviour = currentInteractable as MonoBehaviour;
                if (behaviour != null && behaviour.gameObject != null && behaviour.gameObject.activeInHierarchy)
                {
                    currentInteractable.IsBeingHighlighted(false);
                }
                // Cleared even when the object could not be unhighlighted, so a stale reference is
                // never used.
                currentInteractable = null;
            }
        }
    }

    private void CheckForImput()
    {
        // Check for interaction input (using F key in this case)
        if (Input.GetKeyUp(KeyCode.F) && currentInteractable != null)
        {
            currentInteractable.OnInteract();
        }
    }
}
