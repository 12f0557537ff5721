// One short test for each thing a player does, driven through the start's scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Start and drives input through Run strings. Most assertions search the log
/// that Run returns.
/// </summary>
public class PlayTests : GameTest
{
    [Fact]
    public void StartShowsHomeWithOneLabelledButtonALevelAndMusic()
    {
        string log = Start();
        Assert.True(Home.m_homeGroup.activeInHierarchy);
        // The level label stays empty while the current level is 0. Otherwise it shows the level
        // plus one, as "LEVEL 2" after the first pass.
        Assert.Equal(string.Empty, Home.m_levelText.text);
        Assert.True(Home.m_disableAudioButton.activeSelf && !Home.m_enableAudioButton.activeSelf);
        Assert.False(Home.m_bottomGroup.activeSelf);
        LevelSelectButton[] buttons = Home.m_levelsGroup.GetComponentsInChildren<LevelSelectButton>(true);
        // Three buttons for levels 0 to 2, the last of which the coming-soon test clears.
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.m_text.text));
        Assert.Contains("[OGAudioMgr] Music bgm (loop)", log);
        Assert.Equal(GameDb.LatestGameDbSchemaVersion, og.GameDb.gameDbSchemaVersion);
    }

    [Fact]
    public void PlayClonesTheCurrentLevelAndOpensInputAfterTheStartDelay()
    {
        Start(Saved(1, 1));
        // The touch at 0.7 s must be ignored, so the piece stays at y -5. The one at 0.9 s must
        // move it, so the start delay has to stay between those two times.
        Run(Play, "wait 0.7", "touch 320 318", "move 320 400");
        // Saved(1, 1) selects level 1, so the only child is its clone.
        Assert.Equal("1(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Single().name);
        Assert.Equal(new Vector3(0f, 8f, 0f), og.GameScene.m_finish.transform.position);
        Assert.Equal(-5f, Piece.y);
        Run("wait 0.2", "touch 320 318", "move 320 400");
        Assert.NotEqual(-5f, Piece.y);
    }

    [Fact]
    public void DragMovesThePieceWithTheFinger()
    {
        Start();
        DragTo(2f, -0.5f);
        // After release the piece must stay where the finger left it, to three decimals.
        Run("release", "wait 0.5");
        Assert.Equal(2f, Piece.x, 3);
        Assert.Equal(-0.5f, Piece.y, 3);
    }

    [Fact]
    public void ReachingTheFinishPassesTheLevel()
    {
        Start();
        DragTo(0f, 8f);
        // The pass effect and success colour show within 1 s. The screenshot and success screen
        // need 2 s more.
        string log = Run("wait 1");
        Assert.True(og.GameScene.m_passEffect.gameObject.activeSelf);
        Assert.Equal(og.GameScene.m_player.m_fillColorSuccess, og.GameScene.m_player.m_coreSprite.color);
        log += Run("wait 2");
        Assert.Contains("Screenshot 1 taken", log);
        Assert.True(Home.m_successGroup.activeInHierarchy);
        // Passing level 0 raises both highscore and current level to 1, and the label names the
        // next level.
        Assert.Equal(1, og.GameDb.highscore);
        Assert.Equal(1, og.GameDb.currentLevel);
        Assert.Equal("LEVEL 2", Home.m_levelText.text);
    }

    [Fact]
    public void HittingAnObstacleFailsTheLevel()
    {
        Start();
        // (-3.5, 0) lies on an obstacle of level 0.
        string log = DragTo(-3.5f, 0f) + Run("wait 0.5");
        Assert.Contains("Sfx death", log);
        Assert.True(og.GameScene.m_failEffect.m_particleFx.isPlaying);
        // Death zooms the camera below size 11 and tilts it.
        Assert.True(Camera.main.orthographicSize < 11f);
        Assert.NotEqual(0f, Camera.main.transform.localEulerAngles.z);
        log += Run("wait 1");
        Assert.Contains("Screenshot 1 taken", log);
        Assert.True(Home.m_failGroup.activeInHierarchy);
        // A fail leaves the current level at 0.
        Assert.Equal(0, og.GameDb.currentLevel);
    }

    [Fact]
    public void SkipCountsAsSuccessOnlyWhileALevelIsActive()
    {
        Start();
        // A skip right after Play comes before the level is active, so it must not count and the
        // scene stays open on level 0.
        Assert.DoesNotContain("Sfx success", Run(Play, Skip, "wait 1"));
        Assert.True(og.GameScene.gameObject.activeSelf);
        Assert.Equal("0(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Single().name);
        // Once the start delay has passed, the same skip counts as a pass.
        Run(Skip, "wait 3");
        Assert.True(Home.m_successGroup.activeInHierarchy);
        Assert.Equal(1, og.GameDb.currentLevel);
    }

    [Fact]
    public void ClearingTheLastLevelResetsToTheFirstAndShowsComingSoon()
    {
        // Level 2 is the last. Clearing it wraps the current level to 0 and stores highscore 3.
        Start(Saved(2, 2));
        Run(Play, "wait 1", Skip, "wait 3");
        Assert.True(Home.m_comingSoonGroup.activeInHierarchy);
        Assert.Equal(0, og.GameDb.currentLevel);
        Assert.Equal(3, og.GameDb.highscore);
        Assert.Equal(string.Empty, Home.m_levelText.text);
    }

    [Fact]
    public void RetryCountsARetryAndPlaysTheCurrentLevel()
    {
        Start(Saved(1, 1));
        Run("tap HomeScene.RetryButtonClicked", "wait 1");
        Assert.Equal(1, og.GameDb.numOfRetries);
        // Last rather than Single: the child list can hold more than one clone here, and the
        // newest comes last.
        Assert.Equal("1(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Last().name);
        // Retry from the results screen plays the level the skip reached, level 2, not the one
        // retried.
        Run(Skip, "wait 3", "tap ResultsScene.RetryButtonClicked", "wait 0.1");
        Assert.True(og.GameScene.gameObject.activeSelf);
        Assert.Equal("2(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Single().name);
    }

    [Fact]
    public void LevelsScreenEnablesLevelsUpToTheHighscore()
    {
        Start(Saved(0, 1));
        // With highscore 1 only levels 0 and 1 are open. The third button is disabled, a tap on
        // index 2 is refused, and the levels screen stays up.
        string log = Run("tap HomeScene.LevelsButtonClicked", "show", "tap LevelSelectButton.ButtonClicked 2");
        Assert.Contains("LevelButton(Clone) (disabled)", log);
        Assert.Contains("refused", log);
        Assert.False(Home.m_uiGroup.activeSelf);
        Run("tap LevelSelectButton.ButtonClicked 1");
        Assert.Equal("1(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Single().name);
    }

    [Fact]
    public void AudioToggleSwitchesSoundAndMusicAndIsSaved()
    {
        Start();
        // With audio off, the leaderboard tap, which otherwise logs "Sfx click", must log no Sfx.
        // "quit" writes the save file.
        string log = Run("tap HomeScene.AudioToggleButtonClicked", "tap HomeScene.LeaderboardButtonClicked", "quit");
        Assert.True(Home.m_enableAudioButton.activeSelf && !Home.m_disableAudioButton.activeSelf);
        Assert.False(og.GameDb.soundEnabled || og.GameDb.musicEnabled);
        Assert.DoesNotContain("Sfx", log);
        Assert.Contains("\"soundEnabled\":false", SavedFile);
        // Turning audio back on restarts the music.
        Assert.Contains("Music bgm", Run("tap HomeScene.AudioToggleButtonClicked"));
    }

    [Fact]
    public void InfoScreenShowsTheKnobAndBackReturnsHome()
    {
        Start();
        string log = Run("tap HomeScene.InfoButtonClicked");
        Assert.True(Home.m_infoGroup.activeInHierarchy && !Home.m_uiGroup.activeSelf);
        Assert.Contains("Knob shown", log);
        Assert.Contains("Knob hidden", Run("tap HomeScene.InfoBackButtonClicked"));
        Assert.True(Home.m_homeGroup.activeInHierarchy && !Home.m_infoGroup.activeSelf);
    }

    [Fact]
    public void ShareSendsTheMessageAndAddressWithTheLastScreenshot()
    {
        Start();
        DragTo(0f, 8f);
        string log = Run("wait 3", "tap HomeScene.ShareButtonClicked");
        // The shared text carries the screenshot taken at the pass.
        Assert.Contains("Share sheet: \"" + OGKey.OGNativeShareMessage + "\" " + OGKeyTech.OGNativeShareUrl + " with screenshot 1", log);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Start();
        string log = Run("tap HomeScene.RateButtonClicked");
        Assert.Contains("Store page opened: apple id " + OGKeyTech.IOSAppId, log);
        Assert.Contains("[OGRateUs] Opening App Store", log);
    }

    [Fact]
    public void LeaderboardOnlyClicks()
    {
        Start();
        // Carriage returns are stripped so the exact match holds with either line ending.
        Assert.Equal("[OGAudioMgr] Sfx click\n", Run("tap HomeScene.LeaderboardButtonClicked").Replace("\r", string.Empty));
    }

    [Fact]
    public void LevelAnimationsPlayAtTheirTimesAndRestartOnReset()
    {
        Start(Saved(2, 2));
        // On level 2 the pole is scaled up at 0.75 s, back at 1 by 1.6 s, and up again at 2.75 s.
        Run(Play, "wait 0.75");
        Transform pole = og.GameScene.m_activeLevelParent.GetComponentInChildren<PoleObstacleBuilder>().transform;
        Assert.True(pole.localScale.x > 1.1f);
        Run("wait 0.85");
        Assert.Equal(1f, pole.localScale.x, 3);
        Run("wait 1.15");
        Assert.True(pole.localScale.x > 1.1f);
    }

    [Fact]
    public void RebuiltObstaclesLeaveNoDuplicatesAndStillKill()
    {
        Start();
        Run(Play, "wait 0.1");
        ObstacleBuilder[] builders = og.GameScene.m_activeLevelParent.GetComponentsInChildren<ObstacleBuilder>();
        // A second Build must replace, not add to, each obstacle's child. One frame later each
        // builder has exactly one.
        Assert.All(builders, b => b.Build());
        Run("wait 0.02");
        Assert.All(builders, b => Assert.Single(b.transform.Cast<Transform>()));
        // The rebuilt colliders must still kill the piece dragged onto them.
        Assert.Contains("Sfx death", Run("wait 1", "touch 320 318", "wait 0.3", "move 495 593"));
    }

    [Fact]
    public void PoolHandsOutItsInstancesAndTakesThemBack()
    {
        Start();
        GameObject prefab = new GameObject("Spark");
        prefab.AddComponent<ReturnToPoolOnDisable>();
        GameObjectPool pool = new GameObject("Pool").AddComponent<GameObjectPool>();
        pool.m_prefab = prefab;
        pool.m_quantity = 2;
        Run("wait 0.02");
        GameObject spark = pool.GetInstance();
        Assert.False(spark.activeSelf);
        spark.SetActive(true);
        spark.SetActive(false);
        Assert.True(pool.IsInUse(spark));
        Assert.Equal(2, pool.m_available.Count);
    }

    [Fact]
    public void TouchHitTestUsesTheColliderInWorldSpace()
    {
        Start();
        Run(Play, "wait 0.1");
        Assert.True(GameUtils.IsTouchInCollider2D(new Vector2(320f, 318f), og.GameScene.m_player.MyCollider2D));
        Assert.False(GameUtils.IsTouchInCollider2D(new Vector2(320f, 350f), og.GameScene.m_player.MyCollider2D));
    }

    [Fact]
    public void AfterAGameTheBannerRefreshesThenAnInterstitialAndDataIsSent()
    {
        Start();
        string log = Run(Play, "wait 1", Skip, "wait 3");
        Assert.Contains("Banner refresh", log);
        Assert.Contains("Interstitial: none shown", log);
        // Order matters: the banner refresh is logged before the interstitial.
        Assert.True(log.IndexOf("Banner refresh") < log.IndexOf("Interstitial: none shown"));
        Assert.Contains("Game data sent: {", log);
    }

    [Fact]
    public void RatingThroughThePromptAndWatchingAVideoRewardCoins()
    {
        // Saved(1, 2): clearing level 1 reaches score 2, equal to the highscore, and that brings
        // up the rate prompt.
        Start(Saved(1, 2));
        Assert.Contains("Rate prompt shown", Run(Play, "wait 1", Skip, "wait 3"));
        string log = Run("tap OGRateUs.RateButtonClicked", "tap OGEngineDmz.OGAdMgr_OnVideoComplete");
        Assert.Contains("Store page opened", log);
        // Rating plus a completed video leave 60 coins, and the total is written to the save.
        Assert.Equal(60, og.GameDb.TotalCoins);
        Assert.Contains("\"totalCoinsEarned\":60", SavedFile);
    }

    [Fact]
    public void EachTuningMinuteSendsFiveEvents()
    {
        Start();
        string log = Run("wait 60");
        // The split count minus one is the number of occurrences: one minute brings five events
        // tagged AfterMin00001.
        Assert.Equal(5, log.Split("AfterMin00001").Length - 1);
        Assert.Contains("Event Score HighscoreReach AfterMin00001 = 0", log);
    }

    [Fact]
    public void InAppProductsAreNone()
    {
        Start();
        Assert.Contains("OGEngineDmz.OGIap_ProductDataList returned 0 items", Run("tap OGEngineDmz.OGIap_ProductDataList"));
        // Purchase and restore callbacks must return without throwing, for either success flag.
        OG.EngineDmz.OGIap_OnPurchaseProductComplete("coins", true);
        OG.EngineDmz.OGIap_OnRestoreProductComplete("coins", false);
    }

    [Fact]
    public void ShopSampleShowsTheSavedCharactersAndTheLockedDialog()
    {
        // A save with highscore 3, 7 coins, one coin character, and one locked, new milestone
        // character that needs 5 points.
        Start("{\"isVirginDb\":false,\"highscore\":3,\"totalCoinsEarned\":7,\"charactersForCoin\":[{\"name\":\"Cat\",\"prefabPath\":\"Cat\"}],"
            + "\"charactersForMilestone\":[{\"name\":\"Dog\",\"value\":5,\"isLocked\":true,\"isNew\":true,\"toDisplayNameInShop\":true,\"prefabPath\":\"Dog\"}]}");
        string log = Run("tap OGSceneMgr.GoToScene<ShopSceneSample>", "show");
        Assert.Contains("Best \"BEST 3\"", log);
        Assert.Contains("Coins \"7\"", log);
        Assert.Contains("Requirement \"UNLOCK ON 5PT\"", log);
        Assert.Contains("Name \"Dog\"", log);
        // One shop button per saved character.
        Assert.Equal(2, og.SceneMgr.GetScene<ShopSceneSample>().m_contentPanel.GetComponentsInChildren<BaseShopButtonSample>().Length);
        log = Run("tap MilestoneShopButtonSample.OnLockButtonClicked 1", "wait 0.1");
        Assert.Contains("Sfx denied volume 0.5", log);
        Assert.Equal("Reach 5 points to unlock this character.", og.SceneMgr.GetScene<ShopSceneSample>().m_milestoneLockedMessageText.text);
        Run("tap ShopSceneSample.CloseMilestoneLockedDialog", "tap ShopSceneSample.OnBackHomeClick");
        Assert.False(og.SceneMgr.GetScene<ShopSceneSample>().m_milestoneCharacterLockedDialog.activeSelf);
        Assert.True(Home.m_homeGroup.activeInHierarchy);
        Run("tap OGSceneMgr.GoToScene<ShopSceneSample>");
        Transform tag = og.SceneMgr.GetScene<ShopSceneSample>().m_contentPanel.GetComponentInChildren<MilestoneShopButtonSample>().m_newTagImage.transform;
        // Reads LeanTween's private static tween list by reflection, so a rename of s_tweens
        // breaks this line. After reopening, exactly two tweens must target the new tag.
        var tweens = (List<LTDescr>)typeof(LeanTween).GetField("s_tweens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(2, tweens.Count(t => t.trans == tag));
    }

    [Fact]
    public void ProgressAndAudioSurviveARestart()
    {
        Start();
        DragTo(0f, 8f);
        // "quit" writes progress and the audio setting. The second Start must read both back.
        Run("wait 3", "tap HomeScene.AudioToggleButtonClicked", "quit");
        Start();
        Assert.Equal(1, og.GameDb.highscore);
        Assert.Equal("LEVEL 2", Home.m_levelText.text);
        Assert.True(Home.m_enableAudioButton.activeSelf);
    }
}
