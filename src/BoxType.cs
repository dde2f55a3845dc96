/// <summary>
/// Four box kinds valued 0 to 3; Host.Show prints a box's kind by name.
/// </summary>
public enum BoxType { block, lost, random, normal }
