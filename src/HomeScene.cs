/*
 * Drives the menu canvas. Each Show method turns one of the home, levels, fail, success,
 * coming-soon and info groups on and the rest off, and the buttons forward to the game manager
 * with a click sound. Start builds the level picker from the game scene's level count. Enabling
 * the view refreshes the level label and the audio toggle from the saved game data.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : OGBaseScene
{
    public GameObject m_homeGroup;
    public GameObject m_uiGroup;
    public GameObject m_uiContentGroup;
    public GameObject m_levelsGroup;
    public GameObject m_failGroup;
    public GameObject m_successGroup;
    public GameObject m_comingSoonGroup;
    public GameObject m_bottomGroup;
    public GameObject m_infoGroup;
    public LevelSelectButton m_levelSelectButton;
    public Text m_levelText;
    public GameObject m_enableAudioButton;
    public GameObject m_disableAudioButton;

    #region MonoBehaviour implementation

    void Start()
    {
        // The template button stays as the first entry and clones get levels 1 to LevelsCount-1,
        // so 5 levels give 4 clones; the game scene must have loaded its levels before this runs,
        // or no clones are made.
        Transform parent = m_levelSelectButton.gameObject.transform.parent;
        for (int index = 1; index < og.GameScene.LevelsCount; index++)
        {
            GameObject buttonObj = Instantiate(m_levelSelectButton.gameObject);
            LevelSelectButton button = buttonObj.GetComponent<LevelSelectButton>();
            button.Level = index;
            RectTransform r = buttonObj.GetComponent<RectTransform>();
            // SetParent keeps world position by default, which can change the local scale, so the
            // scale is set back to one.
            r.SetParent(parent);
            r.localScale = Vector3.one;
        }
        og.GameScene.SetBackgroundColor(og.GameScene.m_theme.m_backgroundColorBottomNormal, og.GameScene.m_theme.m_backgroundColorTopNormal);
    }

    #endregion // MonoBehaviour implementation

    #region OGBaseScene implementation

    protected override void OnViewEnable()
    {
        UpdateLevelText();
        UpdateAudioToggleButton();
    }

    protected override void OnViewDisable()
    {
        OG.EngineDmz.SettingScene_OnClose();
    }

    #endregion // OGBaseScene implementation

    public void PlayButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        og.GameMgr.Play();
    }

    public void RetryButtonClicked()
    {
        // A retry is counted in the saved data and then starts a game just like Play.
        og.GameDb.numOfRetries++;
        PlayButtonClicked();
    }

    public void LeaderboardButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
    }

    public void LevelsButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        ShowLevelsGroup();
    }

    public void ShareButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        Singleton<OGNativeHelper>.Instance.ShareWithLastScreenshot(OGKey.OGNativeShareMessage, OGKeyTech.OGNativeShareUrl);
    }

    public void RateButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore(OGKeyTech.IOSAppId, OGKeyTech.AndroidPackageName);
        if (Singleton<OGRateUs>.Instance.LogEnabled)
        {
            Debug.LogFormat("[OGRateUs] Opening App Store: appleAppId=[ {0} ], androidPackageName=[ {1} ]",
                            OGKeyTech.IOSAppId, OGKeyTech.AndroidPackageName);
        }
    }
    #region HomeScene implementation
    private void UpdateLevelText()
    {
        // The label is empty for the first level and otherwise shows one more than the stored
        // index, so index 2 reads "LEVEL 3".
        if (og.GameDb.currentLevel == 0)
        {
            m_levelText.text = string.Empty;
        } 
        else
        {
            m_levelText.text = "LEVEL " + (og.GameDb.currentLevel + 1).ToString();
        }
    }

    public void ShowHomeGroup()
    {
        // Tweens still running in the UI are stopped before the group is shown again and its
        // default animations are replayed.
        TweenUtil.CancelAllInChildren(m_uiGroup);
        m_uiGroup.SetActive(true);
        m_uiContentGroup.SetActive(true);
        m_homeGroup.SetActive(true);
        m_failGroup.SetActive(false);
        m_successGroup.SetActive(false);
        m_levelsGroup.SetActive(false);        
        m_comingSoonGroup.SetActive(false);
        m_infoGroup.SetActive(false);
        // The bottom row appears only once a high score above zero has been saved.
        m_bottomGroup.SetActive(Singleton<OGDatastore>.Instance.GameDb.highscore > 0);
        OAnimation.PlayAnimationsInChildren(m_uiGroup, "default");
        OG.EngineDmz.HomeScene_OnShow();
    }

    public void ShowLevelsGroup()
    {
       TweenUtil.CancelAllInChildren(m_levelsGroup);
        m_uiGroup.SetActive(false);
        m_uiContentGroup.SetActive(false);
        m_homeGroup.SetActive(false);
        m_failGroup.SetActive(false);
        m_successGroup.SetActive(false);
        m_levelsGroup.SetActive(true);
        m_comingSoonGroup.SetActive(false);
        m_infoGroup.SetActive(false);
    }

    public void ShowGameOverGroup(int level, bool isPass = false)
    {
        m_uiGroup.SetActive(true);
        m_uiContentGroup.SetActive(true);
        m_homeGroup.SetActive(false);
        // isPass picks which of the fail and success groups is visible, and the other is hidden.
        m_failGroup.SetActive(!isPass);
        m_successGroup.SetActive(isPass);
        m_levelsGroup.SetActive(false);        
        m_comingSoonGroup.SetActive(false);
        m_infoGroup.SetActive(false);
        m_bottomGroup.SetActive(Singleton<OGDatastore>.Instance.GameDb.highscore > 0);
        OG.EngineDmz.HomeScene_OnShow();
    }

    public void ShowComingSoonGroup()
    {
        m_levelText.text = string.Empty;        
        m_uiGroup.SetActive(true);
        m_uiContentGroup.SetActive(true);
        m_homeGroup.SetActive(false);
        m_failGroup.SetActive(false);
        m_successGroup.SetActive(false);
        m_levelsGroup.SetActive(false);        
        m_comingSoonGroup.SetActive(true);
        m_infoGroup.SetActive(false);
        m_bottomGroup.SetActive(Singleton<OGDatastore>.Instance.GameDb.highscore > 0);
        OG.EngineDmz.HomeScene_OnShow();
    }

    public void AudioToggleButtonClicked()
    {
        // One toggle drives both sound and music, taking the new state from the sound flag alone,
        // so a music flag that differs is overwritten.
        bool soundMusicEnabled = !og.GameDb.soundEnabled;
        og.GameDb.soundEnabled = soundMusicEnabled;
        og.GameDb.musicEnabled = soundMusicEnabled;
        Singleton<OGAudioMgr>.Instance.EnabledAll(soundMusicEnabled);
        og.GameMgr.PlayUIButtonClickSfx();
        UpdateAudioToggleButton();
    }

    public void InfoButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        m_uiGroup.SetActive(false);
        m_uiContentGroup.SetActive(false);
        m_homeGroup.SetActive(false);
        m_failGroup.SetActive(false);
        m_successGroup.SetActive(false);
        m_levelsGroup.SetActive(false);        
        m_comingSoonGroup.SetActive(false);
        m_infoGroup.SetActive(true);
        OG.EngineDmz.SettingScene_OnShow();
    }

    public void InfoBackButtonClicked()
    {
        OG.EngineDmz.SettingScene_OnClose();
        og.GameMgr.PlayUIButtonClickSfx();
        ShowHomeGroup();
    }

    private void UpdateAudioToggleButton()
    {
        // The enable button shows while sound is off and the disable button while it is on, so
        // exactly one of them is visible.
        m_enableAudioButton.SetActive(!og.GameDb.soundEnabled);
        m_disableAudioButton.SetActive(og.GameDb.soundEnabled);
    }

    #endregion // HomeScene implementation
}
