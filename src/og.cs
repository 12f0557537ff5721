/// <summary>
/// The game's globals. GameMgr.Init sets them before any scene is used.
/// </summary>
public static class og
{
    public static GameMgr GameMgr;
    public static OGSceneMgr SceneMgr;
    public static GameDb GameDb;
    public static GameScene GameScene;
}
