/// <summary>
/// The manager of a level of levels 19-24: it does what Level1Manager does.
/// </summary>
public class Level4Manager : Level1Manager {
}
