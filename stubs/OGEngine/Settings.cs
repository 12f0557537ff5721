// Replaces the maker's engine layer (not its code): the built-in settings, small helpers and the
// shared shake animation. Addresses and ids are neutral placeholders.
using System.Collections.Generic;
using UnityEngine;

public class RemoteConfigTech
{
    public int OGRateUsIncentPromptMinimumHighscore = 2;
    public float OGRateUsIncentPromptMinimumHighScorePercent = 0.8f;
    public int OGRateUsIncentCoins = 50;
    public int OGAdMgrVideoAdIncentCoins = 10;
}

public class OGKeyTech
{
    public static readonly string OGNativeShareUrl = "https://example.com/game";
    public static readonly string IOSAppId = "000000000";
    public static readonly string AndroidPackageName = "com.example.game";
    public static readonly List<int> OGAnalyticsTuningIntervalsInMinutes = new List<int> { 1, 2, 3, 5, 10, 15, 30, 60 };
}

public static class OGKeySample
{
    public static readonly string GameUnitPlural = "points";
}

public enum SplashVersion
{
    Default
}

public class OGIapProductData
{
}

public static class OGUtil
{
    public static string PadZero(int value, int digits)
    {
        return value.ToString().PadLeft(digits, '0');
    }
}

public class OGCommonAnimations : Singleton<OGCommonAnimations>
{
    /// <summary>
    /// Shakes sideways, fading over the duration, then puts the object back.
    /// </summary>
    public void ShakeGameObject(GameObject target, float duration, float strength)
    {
        Vector3 origin = target.transform.localPosition;
        LeanTween.value(target, (float v) =>
        {
            target.transform.localPosition = origin + new Vector3(Mathf.Sin(v * 40f) * strength * v, 0f, 0f);
        }, 1f, 0f, duration).setOnComplete(() => target.transform.localPosition = origin);
    }
}
