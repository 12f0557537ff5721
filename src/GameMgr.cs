/*
 * Coordinates the game's lifecycle. Init sets up the shared references, fills the labels from
 * stored data and opens the home scene. Play and Retry open the game scene at the stored current
 * level, and GameOver records the score, hides the world and hands off to OGEngineDmz. Every scene
 * change here goes through og.SceneMgr, and m_gameScene is cached once in Init, so Init must run
 * before any other method.
 */
using System;
using UnityEngine;

public class GameMgr : MonoBehaviour
{
	public AudioClip m_uiButtonClickedSfx;

	public AudioClip uiButtonDeniedSfx;

	private GameScene m_gameScene;

	private bool m_isGameActive;

	private bool m_isPaused;

	private float m_timeScaleBeforePause = 1f;

	/// <summary>
	/// Order matters here: the scene manager is found and initialised before GetScene is called,
	/// and og.GameScene is set before the home scene is shown.
	/// </summary>
	public void Init()
	{
		QualitySettings.vSyncCount = 1;
		og.GameMgr = this;
		og.SceneMgr = UnityEngine.Object.FindObjectOfType<OGSceneMgr>();
		og.GameDb = OGDatastore.Instance.GameDb;
		og.SceneMgr.Init();
		this.m_gameScene = og.SceneMgr.GetScene<GameScene>();
		og.GameScene = this.m_gameScene;
		this.m_gameScene.SetHighscoreLabel(OG.Datastore.GameDb.highscore);
		this.m_gameScene.SetCoinsTotalLabel(OG.Datastore.GameDb.TotalCoins);
		this.m_gameScene.HideGameWorld();
		this.m_gameScene.Idle();
		this.GoToHomeScene();
	}

	public void ResetScore()
	{
		OGDatastore.Instance.GameDb.currentLevel = 0;
	}

	/// <summary>
	/// The score is stored both as the score and as currentLevel, so the next Play or Retry starts
	/// at that level number.
	/// </summary>
	public void GameOver(int score, int coin)
	{
		OGDatastore.Instance.GameDb.SetScore(score);
		OGDatastore.Instance.GameDb.currentLevel = score;
		this.m_gameScene.HideGameWorld();
		this.m_isGameActive = false;
		// This runs only after the score and current level have been written.
		OGEngineDmz.Instance.GameMgr_GameOverAfterSetScore();
	}

	public void PauseGameIfActive()
	{
	}

	public void ResumeGame()
	{
	}

	public void ChangeCharacter(CharacterDb selectedCharacter)
	{
	}

	public void CharacterBoughtInShop(CharacterDb character)
	{
	}

	private void CharacterRewardedByHighscore(CharacterDb character)
	{
	}

	private void AddCoin(int coin)
	{
	}

	private void SubtractCoin(int coin)
	{
	}

	private void UpdateScore(int score)
	{
	}

	private void IncrementRetryCount()
	{
	}

	public void Play()
	{
		og.SceneMgr.GoToScene<GameScene>();
		this.m_gameScene.Play(OGDatastore.Instance.GameDb.currentLevel);
		this.IncrementRetryCount();
		this.m_isGameActive = true;
	}

	/// <summary>
	/// Behaves the same as Play: it reopens the game scene at the stored current level.
	/// </summary>
	public void Retry()
	{
		og.SceneMgr.GoToScene<GameScene>();
		this.m_gameScene.Play(OGDatastore.Instance.GameDb.currentLevel);
		this.IncrementRetryCount();
		this.m_isGameActive = true;
	}

	public void GoToHomeScene()
	{
		og.SceneMgr.GoToScene<HomeScene>();
		og.SceneMgr.GetScene<HomeScene>().ShowHomeGroup();
	}

	/// <summary>
	/// The home scene is reused and switched to its game-over group, which receives the level and
	/// whether it was passed.
	/// </summary>
	public void GoToGameOverScene(int level, bool isPass = false)
	{
		og.SceneMgr.GoToScene<HomeScene>();
		og.SceneMgr.GetScene<HomeScene>().ShowGameOverGroup(level, isPass);
	}

	public void GoToComingSoonScene()
	{
		og.SceneMgr.GoToScene<HomeScene>();
		og.SceneMgr.GetScene<HomeScene>().ShowComingSoonGroup();
	}

	public void PlayUIButtonClickSfx()
	{
		OGAudioMgr.Instance.PlaySfx(this.m_uiButtonClickedSfx);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Unity passes true when the application goes into the background; only that case is acted
		// on here.
		if (pauseStatus)
		{
			this.PauseGameIfActive();
		}
	}
}
