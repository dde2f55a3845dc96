/// <summary>
/// Axis choice, x or y; Scenes makes the sky scroll along y.
/// </summary>
public enum MoveMatType { x, y }
