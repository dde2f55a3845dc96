/// <summary>
/// Three button states; Scenes orders the upgrade images can, cannot, full to match.
/// </summary>
public enum btmType { can, cannot, full }
