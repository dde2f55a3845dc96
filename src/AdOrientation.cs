/// <summary>
/// Two ad orientations, Horizontal (0) and Vertical (1).
/// </summary>
public enum AdOrientation { Horizontal, Vertical }
