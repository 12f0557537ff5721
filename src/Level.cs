/*
 * Plays a level's timed animation schedule. Each instruction becomes a delayed call that plays the
 * named animation in the children. A RESET instruction instead restarts the whole schedule after
 * its time, so the sequence can loop. The scheduled tweens are kept so that StopLevel or a restart
 * can cancel them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
	public AnimationInstruction[] m_animationInstructions;

	public Vector3 m_playerPosition = new Vector3(0f, -5f, 0f);

	public Vector3 m_finishPosition = new Vector3(0f, 8f, 0f);

	public float m_playerCoreScale = 1f;

	private List<LTDescr> m_tweens = new List<LTDescr>();

	public virtual void StartLevel()
	{
		this.PlayAnimations();
	}

	public virtual void StopLevel()
	{
		this.CancelTweens();
	}

	private void PlayAnimations()
	{
		if (OGKey.EnableGameLogs)
		{
			Debug.Log("PlayAnimations");
		}
		// Cancelling first stops a RESET restart from stacking a second copy of the schedule on
		// top of the first.
		this.CancelTweens();
		foreach (AnimationInstruction instruction in this.m_animationInstructions)
		{
			// This local copy lets each delayed callback capture its own instruction.
			AnimationInstruction inst = instruction;
			// Instruction times count from the moment the schedule starts; a RESET at time 5
			// replays everything every 5 seconds.
			if (inst.m_name == "RESET")
			{
				this.m_tweens.Add(LeanTween.delayedCall(base.gameObject, inst.m_time, this.PlayAnimations));
			}
			else
			{
				this.m_tweens.Add(LeanTween.delayedCall(base.gameObject, inst.m_time, delegate(object obj)
				{
					OAnimation.PlayAnimationsInChildren(base.gameObject, inst.m_name);
				}));
			}
		}
	}

	private void CancelTweens()
	{
		foreach (LTDescr current in this.m_tweens)
		{
			LTDescr tween = current;
			TweenUtil.Cancel(ref tween);
		}
		this.m_tweens.Clear();
	}
}
