/// <summary>
/// Three mission types, easy, normal and hard, valued 0 to 2.
/// </summary>
public enum missiontype { easy, normal, hard }
