/*
 * Runs the finish object's level-start and level-pass animations and positions the shared pass
 * effect on it, hiding that effect at level start and showing it half a second after a pass.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
	public const string Tag = "Finish";

	public void PlayLevelStartAnimation()
	{
		base.gameObject.transform.localScale = Vector3.one;
		// Running tweens in the children are cancelled first so the new animation does not fight
		// an earlier one.
		TweenUtil.CancelAllInChildren(base.gameObject);
		OAnimation.PlayAnimationsInChildren(base.gameObject, "levelstart");
		og.GameScene.m_passEffect.gameObject.SetActive(false);
	}

	public void PlayPassAnimation()
	{
		TweenUtil.CancelAllInChildren(base.gameObject);
		OAnimation.PlayAnimationsInChildren(base.gameObject, "levelpass");
		og.GameScene.m_passEffect.gameObject.transform.position = base.gameObject.transform.position + Vector3.back;
		// The pass effect is switched on after 0.5 s; since PassEffect plays on enable, the
		// fireworks start then.
		LeanTween.delayedCall(0.5f, delegate()
		{
			og.GameScene.m_passEffect.gameObject.SetActive(true);
		});
	}
}
