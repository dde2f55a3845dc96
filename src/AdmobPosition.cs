/// <summary>
/// Two AdMob positions, Top (0) and Bottom (1).
/// </summary>
public enum AdmobPosition { Top, Bottom }
