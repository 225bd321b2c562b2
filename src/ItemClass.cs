using UnityEngine;

/// <summary>
/// An item in the world. Its ID is its index in ItemDatabaseManager's database; looking at it
/// highlights its outline, and interacting picks it up.
/// </summary>
public class ItemClass : MonoBehaviour, IInteractable
{
    [Header("Item Info")]
    [SerializeField] private string _itemName;
    [SerializeField] private int _itemID;

    [Header("Outline")]
    [SerializeField] private OutlineData _outlineData;
    private Outline _outline;

    public string GetItemName()
    {
        return _itemName;
    }

    public int GetItemID()
    {
        return _itemID;
    }

    private void Start()
    {
        _outlineData.SetOutlineValues(null, this.gameObject);
        _outline = GetComponent<Outline>();
    }

    public void IsBeingHighlighted(bool isHighlighted)
    {
        _outline.enabled = isHighlighted;
    }

    public void OnInteract()
    {
        UI_Manager.Instance.NotifyPlayer($"Picked up {_itemName}");
        Destroy(this.gameObject);
    }
}
