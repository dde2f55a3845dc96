/// <summary>
/// Lane directions; Scenes casts lane indexes 0 to 2 to Left, Center and Right.
/// </summary>
public enum DiractionMove { Left = 0, Center = 1, Right = 2, Super }
