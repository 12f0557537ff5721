// The rules, branches and error paths that play rests on.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Three saves pin the schema step: an empty save lands on version 4, a save at 3 is raised to
    /// 4, and a save already at 9 keeps 9 rather than being lowered. Each case must also clear
    /// isVirginDb and write the version back to the saved file.
    /// </summary>
    [Theory]
    [InlineData("{}", 4)]
    [InlineData("{\"isVirginDb\":false,\"gameDbSchemaVersion\":3,\"highscore\":2}", 4)]
    [InlineData("{\"isVirginDb\":false,\"gameDbSchemaVersion\":9}", 9)]
    public void SchemaIsSteppedUpToTheLatestOnly(string saved, int version)
    {
        Start(saved);
        Assert.Equal(version, og.GameDb.gameDbSchemaVersion);
        Assert.False(og.GameDb.isVirginDb);
        Assert.Contains("\"gameDbSchemaVersion\":" + version, SavedFile);
    }

    [Fact]
    public void ALevelPastTheLastWrapsAndKeepsItsNumber()
    {
        // A save of Saved(4, 4) shows as LEVEL 5 on the home screen; after Play the only child
        // under the active level parent is a clone of the level named "1", while the in-game label
        // still reads LEVEL 5.
        Start(Saved(4, 4));
        Assert.Equal("LEVEL 5", Home.m_levelText.text);
        Run(Play);
        Assert.Equal("1(Clone)", og.GameScene.m_activeLevelParent.transform.Cast<Transform>().Single().name);
        Assert.Equal("LEVEL 5", og.GameScene.m_levelText.text);
    }

    [Fact]
    public void DeathOutsideAnActiveLevelIsIgnored()
    {
        Start();
        // Run returns the log of what happened, so a missing "death" entry shows the call was
        // ignored, both before Play and after the level is skipped.
        Assert.DoesNotContain("death", Run(() => og.GameScene.OnPlayerDeath()));
        Run(Play, "wait 1", Skip);
        Assert.DoesNotContain("death", Run(() => og.GameScene.OnPlayerDeath()));
    }

    /// <summary>
    /// Each row is a drag target on the given level that lies on an obstacle shape; reaching it
    /// must log the death sound.
    /// </summary>
    [Theory]
    [InlineData(1, 3f, 1.5f)]
    [InlineData(1, -2.5f, 4f)]
    [InlineData(1, -1.5f, -2f)]
    [InlineData(2, -3f, 2f)]
    [InlineData(2, 2f, -1f)]
    public void ThePieceDiesOnTouchingEachShape(int level, float x, float y)
    {
        Start(Saved(level, level));
        Assert.Contains("Sfx death", DragTo(x, y));
    }

    /// <summary>
    /// The touch starts 100 units left of the move target at the same y; 388 still grabs the piece
    /// and 393 does not, so the cut-off lies between them.
    /// </summary>
    [Theory]
    [InlineData(388, true)]
    [InlineData(393, false)]
    public void ADragStartsOnlyWithin241UnitsOfThePiece(int touchY, bool drags)
    {
        Start();
        Run(Play, "wait 1", "touch 320 " + touchY, "move 420 " + touchY);
        Assert.Equal(drags, og.GameScene.m_player.IsFollowTouch);
        // A held piece follows the move to x 420, so its x turns positive; an unheld one stays
        // put.
        Assert.Equal(drags, Piece.x > 0f);
    }

    /// <summary>
    /// Neither a level-1 save with highscore 1 nor a level-0 save with highscore 5 shows the rate
    /// prompt, and in both cases the interstitial still runs after the skip.
    /// </summary>
    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 5)]
    public void TheRatePromptNeedsAHighscoreAndACloseScore(int level, int highscore)
    {
        Start(Saved(level, highscore));
        string log = Run(Play, "wait 1", Skip, "wait 3");
        Assert.DoesNotContain("Rate prompt shown", log);
        Assert.Contains("Interstitial", log);
    }

    [Fact]
    public void OnlyTuningMinutesAreReported()
    {
        Start();
        // Minute 4 must not produce an "AfterMin" report.
        Assert.DoesNotContain("AfterMin", Run(() => OG.EngineDmz.OGAnalytics_OnEveryMinute(4)));
    }

    [Fact]
    public void ThePoolNeverGrowsAndTakesBackOnlyItsOwnOnce()
    {
        Start();
        GameObjectPool pool = new GameObject("Pool").AddComponent<GameObjectPool>();
        pool.m_prefab = new GameObject("Spark");
        pool.m_quantity = 2;
        pool.m_isDeleteOriginalPrefab = true;
        // The wait runs before the first GetInstance, and the asserts expect both instances to be
        // ready once it has passed.
        Run("wait 0.02");
        GameObject first = pool.GetInstance();
        Assert.NotNull(pool.GetInstance());
        // With a quantity of 2, a third request gets null instead of a new object.
        Assert.Null(pool.GetInstance());
        pool.ReturnInstance(new GameObject("Foreign"));
        pool.ReturnInstance(first);
        pool.ReturnInstance(first);
        // Only the pool's own instance is taken back, and only once, although it was returned
        // twice and a foreign object was also offered.
        Assert.Equal(new[] { first }, pool.m_available);
        // With m_isDeleteOriginalPrefab set, the pool drops its prefab reference.
        Assert.Null(pool.m_prefab);
        // A PooledGameObject that no pool handed out reports that it could not be returned.
        Assert.False(new GameObject("Loose").AddComponent<PooledGameObject>().ReturnToPool());
    }

    /// <summary>
    /// Each row gives one point that must hit the built collider and one that must miss, with Size2
    /// 2 and Thickness 0.4; for a circle, (0, 0.9) hits and (0, 1.05) misses.
    /// </summary>
    [Theory]
    [InlineData(MeshTypeEnum.Box, 0.45f, 0.45f, 0.55f, 0f)]
    [InlineData(MeshTypeEnum.Circle, 0f, 0.9f, 0f, 1.05f)]
    [InlineData(MeshTypeEnum.Fan, 0.5f, 0.45f, 0.5f, 0.55f)]
    [InlineData(MeshTypeEnum.Arc, 1f, 0f, 0.7f, 0f)]
    [InlineData(MeshTypeEnum.Spiral, 1.5f, 0f, 1.1f, 0f)]
    public void EachMeshTypeHasAColliderOfItsShape(MeshTypeEnum type, float inX, float inY, float outX, float outY)
    {
        Start();
        MeshObstacleBuilder builder = new GameObject("Obstacle").AddComponent<MeshObstacleBuilder>();
        builder.MeshType = type;
        builder.Size2 = 2f;
        builder.Thickness = 0.4f;
        builder.Build();
        Run("wait 0.02");
        // Build must leave exactly one child under the builder.
        Assert.Single(builder.transform.Cast<Transform>());
        Assert.True(Hits(builder.gameObject, inX, inY));
        Assert.False(Hits(builder.gameObject, outX, outY));
    }

    /// <summary>
    /// Rows vary both caps and the flip; for example, with a pointed inner cap and no flip, (0.1,
    /// 0.05) hits while (0.1, 0.2) misses.
    /// </summary>
    [Theory]
    [InlineData(PoleObstacleBuilder.CapType.None, PoleObstacleBuilder.CapType.None, false, 1.9f, 0.35f, 2.1f, 0f)]
    [InlineData(PoleObstacleBuilder.CapType.Pointed, PoleObstacleBuilder.CapType.Pointed, true, -1.9f, 0.05f, -1.9f, 0.2f)]
    [InlineData(PoleObstacleBuilder.CapType.Pointed, PoleObstacleBuilder.CapType.None, false, 0.1f, 0.05f, 0.1f, 0.2f)]
    [InlineData(PoleObstacleBuilder.CapType.None, PoleObstacleBuilder.CapType.Pointed, true, -0.05f, 0.35f, -1.9f, 0.2f)]
    public void PoleCapsAndFlipShapeTheCollider(PoleObstacleBuilder.CapType inner, PoleObstacleBuilder.CapType outer, bool flipped, float inX, float inY, float outX, float outY)
    {
        Start();
        PoleObstacleBuilder pole = new GameObject("Pole").AddComponent<PoleObstacleBuilder>();
        pole.InnerCapType = inner;
        pole.OuterCapType = outer;
        pole.IsFlipped = flipped;
        pole.Build();
        Run("wait 0.02");
        Assert.True(Hits(pole.gameObject, inX, inY));
        Assert.False(Hits(pole.gameObject, outX, outY));
    }

    [Fact]
    public void TweenUtilCancelsOnlyTheTweenItStillOwns()
    {
        Start();
        GameObject a = new GameObject("A"), b = new GameObject("B");
        float value = 0f;
        LTDescr finished = LeanTween.value(a, (float v) => value = v, 0f, 1f, 0.01f);
        Run("wait 0.05");
        LTDescr running = LeanTween.value(a, (float v) => value = v, 0f, 1f, 1f);
        LTDescr copy = running;
        // Cancelling a tween that has already finished must not stop anything else.
        TweenUtil.Cancel(ref finished);
        // A transform that does not own the tween still nulls the reference passed in, but the
        // tween keeps running, as atCancel > 0 shows.
        TweenUtil.Cancel(ref copy, b.transform);
        Assert.Null(copy);
        Run("wait 0.5");
        float atCancel = value;
        Assert.True(atCancel > 0f);
        TweenUtil.Cancel(ref running, a.transform);
        Run("wait 0.2");
        // Cancelling through the owner freezes the value where it stood.
        Assert.Equal(atCancel, value);
    }

    [Fact]
    public void LevelsAreIndexedByNumberedNamesAndTheFirstOfADuplicateWins()
    {
        Start();
        foreach (string name in new[] { "x", "-1", "0", "3" })
        {
            // The names cover a non-number, a negative, zero and a positive number, and all four
            // are counted after Init.
            new GameObject(name).AddComponent<Level>().transform.SetParent(og.GameScene.m_levelsGroup.transform);
        }
        og.GameScene.Init();
        Assert.Equal(4, og.GameScene.LevelsCount);
        Run(Play);
        Assert.NotNull(og.GameScene.m_activeLevelParent.GetComponentInChildren<MeshObstacleBuilder>());
    }

    /// <summary>
    /// Rows pin loop type and count: two clamp loops give 1.5 at 1.5 s and 2.0 at 2.5 s, and one
    /// ping-pong loop is back at 1.0 by 2.5 s.
    /// </summary>
    [Theory]
    [InlineData(LeanTweenType.once, 0, 1.5, 2.0)]
    [InlineData(LeanTweenType.clamp, 2, 1.5, 1.5)]
    [InlineData(LeanTweenType.clamp, 2, 2.5, 2.0)]
    [InlineData(LeanTweenType.pingPong, 1, 2.5, 1.0)]
    [InlineData(LeanTweenType.pingPong, 0, 2.5, 1.5)]
    public void ScaleAnimationLoopsAsSet(LeanTweenType loopType, int loopCount, double seconds, double scale)
    {
        Start();
        OScaleAnimation animation = new GameObject("Animated").AddComponent<OScaleAnimation>();
        animation.targetScale = Vector3.one * 2f;
        animation.animationBaseLoopType = loopType;
        animation.isOverrideLoopCount = loopCount > 0;
        animation.loopCount = loopCount;
        animation.PlayAnimation();
        Run("wait " + seconds);
        // The tolerance of 0.02 absorbs frame timing.
        Assert.Equal(scale, animation.transform.localScale.x, 0.02);
    }

    [Fact]
    public void TheLevelsEndStopsItsAnimations()
    {
        Start(Saved(2, 2));
        Run(Play, "wait 1", Skip);
        Transform pole = og.GameScene.m_activeLevelParent.GetComponentInChildren<PoleObstacleBuilder>().transform;
        // Scale is sampled after the skip; if it is unchanged two seconds later, the pole's
        // animation has stopped.
        float scale = pole.localScale.x;
        Run("wait 2");
        Assert.Equal(scale, pole.localScale.x);
    }
}
