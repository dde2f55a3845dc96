/// <summary>
/// Four message kinds; Scenes lists the messageImage textures in this same order.
/// </summary>
public enum messagetype { highscore, live, checkpoint, mission }
