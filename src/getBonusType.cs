/// <summary>
/// Two bonus modes; Scenes gives the dead page NextHours.
/// </summary>
public enum getBonusType { NextHours, ChangePer }
