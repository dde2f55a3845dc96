/// <summary>
/// Four Facebook manager event kinds, valued 0 to 3 in order.
/// </summary>
public enum FacebookManagerEvent { Login, Share, UpdateScore, FriendScores }
