/*
 * Moves this effect to the player's position offset by Vector3.back, then plays its particle
 * system.
 */
using UnityEngine;

public class FailEffect : MonoBehaviour
{
	public ParticleSystem m_particleFx;

	public void PlayAnimation()
	{
		base.gameObject.transform.position = og.GameScene.m_player.gameObject.transform.position + Vector3.back;
		this.m_particleFx.Play();
	}
}
