/// <summary>
/// Two in-app types, one and many, valued 0 and 1.
/// </summary>
public enum InappType { one, many }
