/// <summary>
/// Two Android purchase types: Consumable (0) and Non_Consumable (1).
/// </summary>
public enum AndroidPurchaseType { Consumable, Non_Consumable }
