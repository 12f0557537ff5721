// Replaces the maker's engine layer (not its code): the globals, the singletons and the boot that
// starts the game and reports play time and game events.
using UnityEngine;

public static class OG
{
    public static OGDatastore Datastore { get { return Singleton<OGDatastore>.Instance; } }

    public static OGEngineDmz EngineDmz { get { return Singleton<OGEngineDmz>.Instance; } }

    public static OGEngine Engine { get { return Singleton<OGEngine>.Instance; } }

    public static OGAdMgr AdMgr { get { return Singleton<OGAdMgr>.Instance; } }

    public static OGCrossSell CrossSell { get { return Singleton<OGCrossSell>.Instance; } }

    public static OGBackdoor Backdoor { get { return Singleton<OGBackdoor>.Instance; } }

    public static OGRemote Remote { get { return Singleton<OGRemote>.Instance; } }

    public static OGGoogleAnalytics GoogleAnalytics { get { return Singleton<OGGoogleAnalytics>.Instance; } }

    /// <summary>
    /// Every log of the engine layer goes through here.
    /// </summary>
    internal static void Log(string message)
    {
        if (OGKey.EnableTechLogs)
        {
            Debug.Log(message);
        }
    }
}

/// <summary>
/// The shop sample's globals.
/// </summary>
public static class ogs
{
    public static GameMgr GameMgr { get { return og.GameMgr; } }
}

/// <summary>
/// The one in the scene, else a new object that holds it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_instance;
        }
    }
}

/// <summary>
/// Boots the game once, before any scene's Start, then reports each whole minute of play.
/// </summary>
public class OGEngine : Singleton<OGEngine>
{
    private double m_playTime;

    #region MonoBehaviour implementation

    private void Awake()
    {
        OG.EngineDmz.InitGameDb();
        OG.EngineDmz.GameInit();
    }

    private void Update()
    {
        int minute = (int)(m_playTime / 60.0);
        m_playTime += Time.deltaTime;
        if ((int)(m_playTime / 60.0) > minute)
        {
            OG.EngineDmz.OGAnalytics_OnEveryMinute(minute + 1);
        }
    }

    #endregion // MonoBehaviour implementation

    public void GameScene_GameStart()
    {
        OG.GoogleAnalytics.BasicEvent(string.Empty, "Game", "Start", OG.Datastore.GameDb.currentLevel);
    }

    public void GameScene_OnGameEnd()
    {
        OG.GoogleAnalytics.BasicEvent(string.Empty, "Game", "End", OG.Datastore.GameDb.currentLevel);
    }

    public void OGAnalytics_Result_AfterRewardedCharacter(string characterName)
    {
        OG.GoogleAnalytics.BasicEvent(characterName, "Result", "AfterRewardedCharacter", 1);
    }

    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName)
    {
        OG.GoogleAnalytics.BasicEvent(characterName, "CharShop", "AfterBuyingCharacter", coinSpent);
    }
}
