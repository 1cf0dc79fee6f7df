// Stand-in for the Unity engine's UI module (UnityEngine.UI): text and image elements that hold their state.
namespace UnityEngine.UI;

/// <summary>Base of the UI elements: a component with a color.</summary>
public class Graphic : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}

public class Text : Graphic
{
    public string text { get; set; } = "";
    public bool resizeTextForBestFit { get; set; }
}

public class Image : Graphic
{
    public Sprite sprite { get; set; }
}
