/// <summary>
/// The manager of a level of levels 7-12: it does what Level1Manager does.
/// </summary>
public class Level2Manager : Level1Manager {
}
