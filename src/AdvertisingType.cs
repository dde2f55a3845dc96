/// <summary>
/// Two advertising types, valued 0 and 1 in declaration order.
/// </summary>
public enum AdvertisingType { Boostchart, Vungle }
