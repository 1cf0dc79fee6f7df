using UnityEngine;

/// <summary>
/// The on-screen button last pressed; Control clears it after handling each press.
/// </summary>
public static class UI
{
    public static GameObject button;
    public static int butt;
}
