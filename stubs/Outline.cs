// Stand-in for the outline-effect component Outline: it holds its settings and draws nothing, since
// there is no renderer here.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineAll }

    public Mode OutlineMode;
    public Color OutlineColor;
    public float OutlineWidth;
}
