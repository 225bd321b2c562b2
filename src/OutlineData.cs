/*
 * Holds outline colour, width, mode and start state as an asset and copies them onto an Outline
 * component on request.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OutlineData", menuName = "ScriptableObjects/OutlineData", order = 1)]
public class OutlineData : ScriptableObject
{
    [SerializeField] private Color _outlineColour = new Color(0f, 0.646f, 0.839f);
    [SerializeField] private float _outlineWidth = 6;
    [SerializeField] private Outline.Mode _outlineMode;
    [SerializeField] private bool _isDisableOnStart = true;


    public void SetOutlineValues(Outline outlineComponent, GameObject outlineObject)
    {
        // With no component passed, an existing Outline on the object is reused before a new one
        // is added, so this call never adds a second one.
        if (outlineComponent == null)
        {
            outlineComponent = outlineObject.GetComponent<Outline>();
            if (outlineComponent == null) outlineComponent = outlineObject.AddComponent<Outline>();
        }

        outlineComponent.OutlineColor = this._outlineColour;
        outlineComponent.OutlineWidth = this._outlineWidth;
        outlineComponent.OutlineMode = this._outlineMode;

        // While _isDisableOnStart is true, the outline is set up but left switched off until
        // something enables it.
        outlineComponent.enabled = !_isDisableOnStart;
    }
}
