/*
 * Runs the level loop. Init collects level templates by their numeric names, Play resets the
 * camera and builds a level, and FixedUpdate drags the player with one finger. Player's trigger
 * and collision callbacks end each level through OnPlayerSuccess or OnPlayerDeath, and both then
 * reach EndGame, which picks the next scene. m_curScore doubles as the current level index, and
 * m_levelActive gates input and death handling between a level's start and its end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameScene : OGBaseScene
{
    public GameObject m_gameWorld;
    public Text m_levelText;
    public Player m_player;
    public Finish m_finish;
    public PassEffect m_passEffect;
    public FailEffect m_failEffect;
    public Material m_backgroundGradientMaterial;
    public Material m_backgroundTopMaterial;
    public Material m_backgroundBottomMaterial;
    public Material m_obstacleMaterial;
    public Theme m_theme;
    public GameObject m_activeLevelParent;
    public GameObject m_levelsGroup;
    public AudioClip m_bgm;
    public AudioClip m_successSfx;
    public AudioClip m_deathSfx;

    /// <summary>
    /// Level templates keyed by the integer parsed from each object's name; SetupNextLevel reads
    /// key m_curScore % LevelsCount, so the keys are expected to run from 0 to LevelsCount-1.
    /// </summary>
    private Dictionary<int, Level> m_levels = new Dictionary<int, Level>();
    private int m_curScore = 0;
    private int m_curCoinsEarned = 0;
    private bool m_gameOver = false;
    /// <summary>
    /// Set 0.8 seconds after a level starts and cleared when it is passed or failed; drag input,
    /// death handling and skipping only run while it is set.
    /// </summary>
    private bool m_levelActive = false;
    private Level m_currentLevel = null;

    /// <summary>
    /// Gets a value indicating whether this instance is touch enabled.
    /// </summary>
    /// <value><c>true</c> if this instance is touch enabled; otherwise, <c>false</c>.</value>
    public bool IsTouchEnabled { get; private set; }

    public int LevelsCount
    {
        get
        {
            return m_levels.Count;
        }
    } 

    /// <summary>
    /// World point the player is dragged toward, one unit above the finger.
    /// </summary>
    private Vector3 m_playerFollowPosition;
    /// <summary>
    /// Offset from the player to the touch point at the moment of grabbing, faded out by
    /// m_touchOffsetScale so the player does not jump to the finger.
    /// </summary>
    private Vector3 m_touchOffset = Vector3.zero;
    private float m_touchOffsetScale;
    private LTDescr m_touchOffsetShrinkTween;
    #region OGBaseScene implementation
    protected override void OnViewEnable() { }
    protected override void OnViewDisable() { }
    #endregion // OGBaseScene implementation
    public override void Init()
    {                
        Input.multiTouchEnabled = false;
        Level[] levels = m_levelsGroup.GetComponentsInChildren<Level>(true);
        foreach (var level in levels)
        {
            int index = -1;
            // Objects whose names are not non-negative integers are skipped, and for a duplicate
            // index the first level found is kept.
            if (int.TryParse(level.name, out index) && index >= 0)
            {
                if (!m_levels.ContainsKey(index))
                {
                    m_levels.Add(index, level);
                }
            }
        }
        m_levelsGroup.SetActive(false);
        Singleton<OGAudioMgr>.Instance.EnabledAll(og.GameDb.soundEnabled);
        Singleton<OGAudioMgr>.Instance.PlayBgm(m_bgm, true);
        if (OGKey.EnableGameLogs)
        {
            Debug.Log("GameScene.Init() completed.");
        }
    }
    public void ShowGameWorld()
    {
        m_gameWorld.SetActive(true);
    }
    public void HideGameWorld()
    {
        m_gameWorld.SetActive(false);
    }

    private void SetupNewGame(int startingLevel)
    {
        // 5.68 * 2 gives a size of 11.36 world units; OnPlayerDeath zooms and rolls the camera, so
        // size, position and angle are restored here for every new game.
        Camera.main.orthographicSize = 5.68f * 2f;
        Camera.main.transform.position = new Vector3(0f, 0f, -100f);
        Camera.main.transform.localEulerAngles = Vector3.zero;
        m_curCoinsEarned = 0;
        m_curScore = startingLevel;        
        m_gameOver = false;
        ShowGameWorld();
        SetupNextLevel();
    }
    private void SetupNextLevel()
    {
        SetBackgroundColor(m_theme.m_backgroundColorBottomNormal, m_theme.m_backgroundColorTopNormal);       
        if (m_curScore == 0)
        {
            m_levelText.text = string.Empty;
        } 
        else
        {
            m_levelText.text = "LEVEL " + (m_curScore + 1);
        }
        // GetComponentsInChildren includes the parent's own transform, which must be kept;
        // everything under it, the previous level clone, is destroyed before the new one is added.
        Transform[] levelInActiveLevels = m_activeLevelParent.GetComponentsInChildren<Transform>();
        foreach (var levelInActive in levelInActiveLevels)
        {
            if (levelInActive != m_activeLevelParent.transform)
            {
                Destroy(levelInActive.gameObject);
            }
        }
        // The modulo wraps the index into range, so with 5 levels and m_curScore 7 it picks key 2.
        GameObject levelInstanceObj = Object.Instantiate(m_levels[m_curScore % LevelsCount].gameObject);        
        levelInstanceObj.transform.parent = m_activeLevelParent.transform;
        levelInstanceObj.transform.localPosition = Vector3.zero;
        levelInstanceObj.SetActive(true);
        Level levelInstance = levelInstanceObj.GetComponent<Level>();
        m_player.transform.localPosition = levelInstance.m_playerPosition;
        m_finish.transform.localPosition = levelInstance.m_finishPosition;
        m_player.SetFollowTouchEnabled(false);
        m_player.Reset(levelInstance.m_playerCoreScale);
        m_currentLevel = levelInstance;
        OAnimation.PlayAnimationsInChildren(m_activeLevelParent, "default");
        m_finish.PlayLevelStartAnimation();
        levelInstance.StartLevel();
        // Input and death handling stay off for 0.8 seconds while the level's start animations
        // play.
        LeanTween.delayedCall(0.8f, ()=>
        {
            m_levelActive = true;
        });
        Singleton<OGEngineDmz>.Instance.GameScene_GameStart();
    }

    #region MonoBehaviour implementation
    void FixedUpdate()
    {
        if (m_levelActive)
        {
            HandleGameInput();
        }
    }

    #endregion // MonoBehaviour implementation
    public void Idle()
    {
        DisableTouches();
    }
    public void SetHighscoreLabel(int highscore)
    {                
    }
    public void SetCoinsTotalLabel(int coinsTotal)
    {        
    }    
    public void SetInUseCharacter(CharacterDb character)
    {        
    }

    #region IO
    public void Play(int startingLevel = 0)
    {
        SetupNewGame(startingLevel);
        EnableTouches();
    }
    /// <summary>
    /// Called by Player on reaching the finish and by OnSkipPressed. It counts the level as passed,
    /// stops the level, and makes the body kinematic so the tween in the coroutine can slide it
    /// onto the finish without physics.
    /// </summary>
    public void OnPlayerSuccess()
    {
        if (OGKey.EnableGameLogs)
        {
            Debug.Log("OnPlayerSuccess");
        }
        m_curScore++;
        m_levelActive = false;
        m_currentLevel.StopLevel();
        m_currentLevel = null;
        OAnimation.StopAnimationsInChildren(m_activeLevelParent);
        m_player.MyRigidbody2D.isKinematic = true;
        SetBackgroundColor(m_theme.m_backgroundColorBottomSuccess, m_theme.m_backgroundColorTopSuccess);
        Singleton<OGAudioMgr>.Instance.PlaySfx(m_successSfx);
        m_finish.PlayPassAnimation();
        StartCoroutine(OnPlayerSuccessCoroutine());
    }

    /// <summary>
    /// Timeline after a pass: the player slides to the finish in 0.33 seconds, a screenshot is
    /// taken at 0.95 seconds, the canvas animations play "fadeout", and EndGame(true) runs at 2.2
    /// seconds.
    /// </summary>
    IEnumerator OnPlayerSuccessCoroutine()
    {
        LeanTween.move(m_player.gameObject, m_finish.transform.position, 0.33f).setEase(LeanTweenType.easeOutSine);
        LeanTween.delayedCall(0.95f, () =>
        {
            Singleton<OGNativeHelper>.Instance.TakeScreenshot();
        });
        OAnimation.PlayAnimationsInChildren(m_canvas, "fadeout");
        yield return new WaitForSeconds(2.2f);
        EndGame(true);
    }

    public void OnPlayerDeath()
    {
        if (!m_levelActive)
        {
            return;
        }
        if (OGKey.EnableGameLogs)
        {
            Debug.Log("OnPlayerDeath");
        }
        OAnimation.StopAnimationsInChildren(m_activeLevelParent);
        m_player.SetFollowTouchEnabled(false);
        m_levelActive = false;
        m_currentLevel.StopLevel();
        m_currentLevel = null;
        m_gameOver = true;
        Singleton<OGAudioMgr>.Instance.PlaySfx(m_deathSfx);
        SetBackgroundColor(m_theme.m_backgroundColorBottomGameOver, m_theme.m_backgroundColorTopGameOver);
        m_failEffect.PlayAnimation();
        LeanTween.delayedCall(0.5f, () => 
        {
            Singleton<OGNativeHelper>.Instance.TakeScreenshot();
        });
        // Over one second with an elastic ease, the camera zooms from 11.36 to 5.68, moves onto
        // the hit point and rolls by three degrees per unit of the player's x position; with the
        // player at x = 2 the roll ends at 6 degrees.
        LeanTween.value(Camera.main.gameObject, (arg1, arg2) =>
        {
            Camera.main.orthographicSize = arg1;            
        }, 5.68f * 2f, 5.68f * 2f / 2f, 1.00f).setEase(LeanTweenType.easeOutElastic);
        // Player sets CollisionPoint before calling this method, so it already holds the hit
        // point; the camera keeps its own z.
        Vector3 cameraPosition = m_player.CollisionPoint;
        cameraPosition.z = Camera.main.transform.position.z;
        LeanTween.move(Camera.main.gameObject, cameraPosition, 1.00f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.value(Camera.main.gameObject, (arg1, arg2) =>
        {
            Camera.main.transform.localEulerAngles = new Vector3 (0f, 0f, arg1 * 3f);
        }, 0f, m_player.transform.position.x, 1.00f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.scale(m_player.gameObject, m_player.gameObject.transform.localScale * 1.15f, 0.33f).setEase(LeanTweenType.easeOutExpo);
        LeanTween.delayedCall(1.00f, (object obj) =>
        {
            EndGame();
        });
    }

    public void EndGame(bool isPass = false)
    {
        Singleton<OGEngineDmz>.Instance.GameScene_OnGameEnd();
        int score = m_curScore;
        DisableTouches();
        og.GameMgr.GameOver(m_curScore, m_curCoinsEarned);
        Singleton<OGParseAnalytics>.Instance.SaveGameDataToServer();
        // Passing the last level, for example reaching a count of 5 with 5 levels, resets the
        // score and shows the coming-soon scene instead of the game-over scene.
        if (m_curScore >= LevelsCount)
        {
            og.GameMgr.ResetScore();
            m_curScore = 0;
            og.GameMgr.GoToComingSoonScene();
        } 
        else
        {
            og.GameMgr.GoToGameOverScene(score, isPass);
        }
    }

    public void OnPauseGame()
    {
        DisableTouches();        
    }

    public void OnResumeGame()
    {
        EnableTouches();        
    }
    #endregion // IO
    #region EventHandler
    private void EnableTouches()
    {
        if (OGKey.EnableGameLogs)
        {
            Debug.Log("EnableTouches");
        }
        IsTouchEnabled = true;
    }

    private void DisableTouches()
    {
        if (OGKey.EnableGameLogs)
        {
            Debug.Log("DisableTouches");
        }
        IsTouchEnabled = false;
    }

    private void HandleGameInput()
    {
        if (!IsTouchEnabled)
        {
            return;
        }

        if (!m_player.IsAlive)
        {
            return;
        }

        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            var worldTouchPosition = Camera.main.ScreenToWorldPoint(touch.position);
            worldTouchPosition.z = m_player.transform.position.z;
            worldTouchPosition.y += 1;
            if (touch.phase == TouchPhase.Began)
            {
                m_touchOffset = worldTouchPosition - m_player.transform.position;
                // A drag begins only if the touch lands within 2.41 world units of the player; a
                // touch farther away is ignored until the next one begins.
                if (m_touchOffset.magnitude <= 2.41f)
                {
                    m_player.SetFollowTouchEnabled(true);
                    m_playerFollowPosition = worldTouchPosition;                    
                    BeginTouchOffsetShrinkTween();
                }
            } 
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                if (m_player.IsFollowTouch)
                {
                    m_playerFollowPosition = worldTouchPosition;
                }
            } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (m_player.IsFollowTouch)
                {
                    m_player.SetFollowTouchEnabled(false);
                    m_playerFollowPosition = worldTouchPosition;
                }
            }
        }
        if (m_player.IsFollowTouch)
        {
            // The target blends from the player's grab position to 0.5 units above the follow
            // point as m_touchOffsetScale falls from 1 to 0. Example: player at (0,0) and grab
            // point (1,1) give offset (1,1); at scale 1 the target is (1,1) - (1,1) = (0,0), so
            // there is no jump, and at scale 0 it is (1,1.5).
            m_player.MyRigidbody2D.MovePosition(m_playerFollowPosition + (Vector3.up * 0.5f) * (1f - m_touchOffsetScale) - m_touchOffset * (m_touchOffsetScale));

        } 
        else
        {
            m_player.MyRigidbody2D.velocity = Vector2.zero;
        }
    }

    private void BeginTouchOffsetShrinkTween()
    {
        // A running shrink tween is cancelled first so two tweens never write m_touchOffsetScale
        // at once; it was created on this object, so the transform check in Cancel matches.
        TweenUtil.Cancel(ref m_touchOffsetShrinkTween, this.gameObject.transform);
        m_touchOffsetScale = 1;
        m_touchOffsetShrinkTween = LeanTween.value(gameObject, (float val) => 
        {
            m_touchOffsetScale = val;        
        }, 1, 0, 0.2f).setEase(LeanTweenType.easeOutExpo);
    }
    #endregion // EventHandler

    /// <summary>
    /// Skipping counts as a pass, and since OnPlayerSuccess clears m_levelActive it can fire only
    /// once per level.
    /// </summary>
    public void OnSkipPressed()
    {
        if (m_levelActive)
        {
            OnPlayerSuccess();
        }
    }

    /// <summary>
    /// The gradient material takes bottom in _Color and top in _Color1, while the separate top and
    /// bottom materials take one colour each.
    /// </summary>
    public void SetBackgroundColor(Color bottom, Color top)
    {        
        m_backgroundGradientMaterial.SetColor("_Color", bottom);
        m_backgroundGradientMaterial.SetColor("_Color1", top);
        m_backgroundTopMaterial.SetColor("_Color", top);
        m_backgroundBottomMaterial.SetColor("_Color", bottom);
    }
}
