/// <summary>
/// Eight item types; Scenes indexes ItemImage by these values and leaves Null's slot empty.
/// </summary>
public enum ItemType { Null, Coin, Live, SuperGumpany, Armor, BallKicky, Boom, win }
