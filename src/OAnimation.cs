/*
 * Base component for LeanTween-driven animations. Subclasses set the start state in ResetAnimation
 * and start a tween in DoAnimation, passing that tween through ApplyBaseSettings.
 * ApplyBaseSettings records the tween so StopAnimation and OnDisable can cancel it, then applies
 * the loop, delay and ease settings. The static helpers play or stop every such component under a
 * root, with playing filtered by animationId.
 */
using UnityEngine;

public abstract class OAnimation : MonoBehaviour 
{
	public bool isPlayOnEnable = false;
	public bool isOverrideLoopCount;
	public float animationBaseDelay = 0f;

	/// <summary>
	/// Set only by ApplyBaseSettings, so cancelling works only for tweens a subclass routed through
	/// it.
	/// </summary>
	private LTDescr m_tween = null;

	public static void PlayAnimationsInChildren(GameObject root, string id)
	{
		OAnimation[] animations = root.GetComponentsInChildren<OAnimation>();

		foreach(OAnimation a in animations)
		{
			if (a.animationId == id)
				a.PlayAnimation();
		}
	}

	public static void StopAnimationsInChildren(GameObject root)
	{
		OAnimation[] animations = root.GetComponentsInChildren<OAnimation>();
		
		foreach(OAnimation a in animations)
		{
			a.StopAnimation();
		}
	}
	
	public string animationId = "default";

	public bool isResetOnPlay = true;
	public bool isResetOnDisable = true;
	/// <summary>
	/// Read only when isOverrideLoopCount is true and the loop type is clamp or pingPong.
	/// </summary>
	public int loopCount = -1;
	
	public float animationDuration = 1f;
	public LeanTweenType animationBaseEase = LeanTweenType.linear;
	public LeanTweenType animationBaseLoopType = LeanTweenType.once;

	public abstract void ResetAnimation();
	public abstract void DoAnimation();

	public virtual void OnEnable()
	{
		if (isPlayOnEnable)
			PlayAnimation();
	}

	public void PlayAnimation()
	{
		// Resetting first means a replay starts from the initial state rather than from wherever
		// the last tween stopped.
		if (isResetOnPlay)
			ResetAnimation();

		DoAnimation();
	}

	public virtual void StopAnimation()
	{
		TweenUtil.Cancel(ref m_tween);
	}

	public virtual void OnDisable()
	{
		TweenUtil.Cancel(ref m_tween);
		
		if (isResetOnDisable)
			ResetAnimation();
	}
	
	public LTDescr ApplyBaseSettings(LTDescr tween)
	{
		m_tween = tween;

		// Loop types other than these three add no loop setting to the tween.
		switch(animationBaseLoopType)
		{
		case LeanTweenType.clamp:

			if (isOverrideLoopCount)
				tween.setLoopClamp(loopCount);
			else
				tween.setLoopClamp();
			
			break;
		case LeanTweenType.pingPong:

			if (isOverrideLoopCount)
				tween.setLoopPingPong(loopCount);
			else
				tween.setLoopPingPong();
			
			break;
		case LeanTweenType.once:
			
			tween.setLoopOnce();
			
			break;
		}

		return tween.setDelay(animationBaseDelay).setEase(animationBaseEase);
	}
}
