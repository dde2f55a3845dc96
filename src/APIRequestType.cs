/// <summary>
/// Two API request kinds, GET and POST, valued 0 and 1.
/// </summary>
public enum APIRequestType { GET, POST }
