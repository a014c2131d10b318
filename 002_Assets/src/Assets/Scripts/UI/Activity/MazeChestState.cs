/// <summary>
/// A chest's three states; Lock, being first, is the enum's default value of zero.
/// </summary>
public enum MazeChestState { Lock, Activate, Opened }
