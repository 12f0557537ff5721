// Stand-ins for the services and the device that the engine layer reaches (no network, no device):
// the share sheet, screenshots and store page, analytics servers, ads, cross-sell, the rate prompt,
// the debug knob and the remote config. Each logs what it would do.

public class OGNativeHelper : Singleton<OGNativeHelper>
{
    private int m_screenshotCount;

    public void TakeScreenshot()
    {
        m_screenshotCount++;
        OG.Log("[OGNativeHelper] Screenshot " + m_screenshotCount + " taken");
    }

    public void ShareWithLastScreenshot(string message, string url)
    {
        string screenshot = m_screenshotCount > 0 ? "screenshot " + m_screenshotCount : "no screenshot";
        OG.Log(string.Format("[OGNativeHelper] Share sheet: \"{0}\" {1} with {2}", message, url, screenshot));
    }

    public void OpenDeviceAppStore(string appleId, string androidPackage)
    {
        OG.Log(string.Format("[OGNativeHelper] Store page opened: apple id {0}, android package {1}", appleId, androidPackage));
    }
}

public class OGParseAnalytics : Singleton<OGParseAnalytics>
{
    public void SaveGameDataToServer()
    {
        OG.Log("[OGParseAnalytics] Game data sent: " + OGDatastore.ToJson(OG.Datastore.GameDb));
    }
}

public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics>
{
    public void BasicEvent(string extra, string category, string action, int value)
    {
        OG.Log(string.Format("[OGGoogleAnalytics] Event {0} {1} {2} = {3}", category, action, extra, value));
    }
}

public class OGAdMgr : Singleton<OGAdMgr>
{
    public bool ShowBannerIfConditionsAndTimingOk()
    {
        OG.Log("[OGAdMgr] Banner: none shown");
        return false;
    }

    public void RefreshBannerIfNeeded()
    {
        OG.Log("[OGAdMgr] Banner refresh");
    }

    public bool ShowInterstitialIfConditionsAndTimingOk()
    {
        OG.Log("[OGAdMgr] Interstitial: none shown");
        return false;
    }
}

public class OGCrossSell : Singleton<OGCrossSell>
{
    public bool ShowFullAdIfConditionsAndTimingOk()
    {
        OG.Log("[OGCrossSell] Full ad: none shown");
        return false;
    }
}

/// <summary>
/// The rate prompt shows at most once a run, and never after the player has rated.
/// </summary>
public class OGRateUs : Singleton<OGRateUs>
{
    private bool m_hasShown;
    private bool m_isShowing;
    private bool m_hasRated;

    public bool LogEnabled
    {
        get { return OGKey.EnableTechLogs; }
    }

    public bool ShowIncentRateUsIfConditionsAndTimingOk()
    {
        if (m_hasShown || m_hasRated)
        {
            return false;
        }
        m_hasShown = true;
        m_isShowing = true;
        OG.Log("[OGRateUs] Rate prompt shown");
        return true;
    }

    /// <summary>
    /// The prompt's rate button.
    /// </summary>
    public void RateButtonClicked()
    {
        if (!m_isShowing)
        {
            return;
        }
        m_isShowing = false;
        m_hasRated = true;
        Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore(OGKeyTech.IOSAppId, OGKeyTech.AndroidPackageName);
        OG.EngineDmz.OnRateUs_WillRewardIncentive();
    }
}

public class OGBackdoor : Singleton<OGBackdoor>
{
    public void ShowKnob()
    {
        OG.Log("[OGBackdoor] Knob shown");
    }

    public void HideKnob()
    {
        OG.Log("[OGBackdoor] Knob hidden");
    }
}

/// <summary>
/// No config server is reached: Config holds the built-in defaults.
/// </summary>
public class OGRemote : Singleton<OGRemote>
{
    public RemoteConfig Config { get; } = new RemoteConfig();
}
