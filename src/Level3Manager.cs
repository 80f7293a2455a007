/// <summary>
/// The manager of a level of levels 13-18: it does what Level1Manager does.
/// </summary>
public class Level3Manager : Level1Manager {
}
