/// <summary>
/// An enum with no members.
/// </summary>
public enum playtype { }
