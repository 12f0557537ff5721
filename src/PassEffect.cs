/*
 * Fireworks burst that is shown when a level is passed. Eight trails, heads and balls fly out from
 * the centre each time the object is enabled. Awake builds the copies once and spaces them 45
 * degrees apart, and PlayEffect resets them and tweens them outward. OnDisable cancels the child
 * tweens so the next enable starts fresh. The arrays filled in Awake are shared by every later
 * play.
 */
using System;
using UnityEngine;

public class PassEffect : MonoBehaviour
{
	private const int numFireworks = 8;

	private const float fireworkTrailRadius = 1.75f;

	private const float fireworkTrailTime = 0.8f;

	public GameObject m_fireworkTrail;

	public GameObject m_fireworkHead;

	public GameObject m_fireworkBall;

	private GameObject[] m_fireworkTrails;

	private GameObject[] m_fireworkHeads;

	private GameObject[] m_fireworkBalls;

	private void Awake()
	{
		this.m_fireworkTrails = new GameObject[numFireworks];
		this.m_fireworkHeads = new GameObject[numFireworks];
		this.m_fireworkBalls = new GameObject[numFireworks];
		for (int i = 0; i < numFireworks; i++)
		{
			// Slot 0 uses the assigned template itself, while slots 1 to 7 are clones of it.
			this.m_fireworkTrails[i] = ((i != 0) ? UnityEngine.Object.Instantiate<GameObject>(this.m_fireworkTrail) : this.m_fireworkTrail);
			this.m_fireworkTrails[i].transform.parent = base.gameObject.transform;
			this.m_fireworkTrails[i].transform.localPosition = Vector3.zero;
			// Rotations of 0, 45, …, 315 degrees spread the eight copies around a full circle, so
			// each one's transform.up points a different way.
			this.m_fireworkTrails[i].transform.localEulerAngles = new Vector3(0f, 0f, 45 * i);
			this.m_fireworkTrails[i].SetActive(false);
			this.m_fireworkHeads[i] = ((i != 0) ? UnityEngine.Object.Instantiate<GameObject>(this.m_fireworkHead) : this.m_fireworkHead);
			this.m_fireworkHeads[i].transform.parent = base.gameObject.transform;
			this.m_fireworkHeads[i].transform.localPosition = Vector3.zero;
			this.m_fireworkHeads[i].transform.localEulerAngles = new Vector3(0f, 0f, 45 * i);
			this.m_fireworkHeads[i].SetActive(false);
			this.m_fireworkBalls[i] = ((i != 0) ? UnityEngine.Object.Instantiate<GameObject>(this.m_fireworkBall) : this.m_fireworkBall);
			this.m_fireworkBalls[i].transform.parent = base.gameObject.transform;
			this.m_fireworkBalls[i].transform.localPosition = Vector3.zero;
			// The balls sit 22.5 degrees off, halfway between neighbouring trails and heads.
			this.m_fireworkBalls[i].transform.localEulerAngles = new Vector3(0f, 0f, 45 * i + 22.5f);
			this.m_fireworkBalls[i].SetActive(false);
		}
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.PlayEffect();
	}

	private void OnDisable()
	{
		// Cancelling here means that switching the effect off mid-burst stops it, and the next
		// enable replays from the start.
		TweenUtil.CancelAllInChildren(base.gameObject);
	}

	public void PlayEffect()
	{
		for (int i = 0; i < numFireworks; i++)
		{
			// This per-iteration copy lets each completion callback hide its own object.
			int i2 = i;
			this.m_fireworkBalls[i].transform.localPosition = Vector3.zero;
			this.m_fireworkBalls[i].SetActive(true);
			MeshUtility.SetAlpha(this.m_fireworkBalls[i], 1f);
			// Each ball reaches 1.75 units out in 0.8 s, fades between 0.52 and 0.92 s, and is
			// then hidden.
			LeanTween.moveLocal(this.m_fireworkBalls[i], this.m_fireworkBalls[i].transform.up * fireworkTrailRadius, fireworkTrailTime).setEase(LeanTweenType.easeOutExpo);
			LeanTween.alpha(this.m_fireworkBalls[i], 0f, 0.4f).setDelay(0.52f).setOnComplete(delegate
			{
				this.m_fireworkBalls[i2].SetActive(false);
			});
			this.m_fireworkTrails[i].transform.localPosition = Vector3.zero;
			this.m_fireworkTrails[i].SetActive(true);
			// The trail starts 0.12 s after the ball and is hidden when it arrives, at about 0.92
			// s.
			LeanTween.moveLocal(this.m_fireworkTrails[i], this.m_fireworkTrails[i].transform.up * fireworkTrailRadius, fireworkTrailTime).setEase(LeanTweenType.easeOutExpo).setDelay(0.120000005f).setOnComplete(delegate
			{
				this.m_fireworkTrails[i2].SetActive(false);
			});
			this.m_fireworkHeads[i].transform.localPosition = Vector3.zero;
			this.m_fireworkHeads[i].SetActive(true);
			// The head starts invisible at zero scale and appears between 0.32 and 0.52 s.
			this.m_fireworkHeads[i].transform.localScale = Vector3.zero;
			MeshUtility.SetAlpha(this.m_fireworkHeads[i], 0f);
			LeanTween.alpha(this.m_fireworkHeads[i], 1f, 0.2f).setDelay(0.32000002f);
			LeanTween.scale(this.m_fireworkHeads[i], Vector3.one, 0.2f).setDelay(0.32000002f);
			// The head travels farther and for longer than the ball: 1.75 × 1.3 = 2.275 units over
			// 0.96 s. It then fades out from 0.92 s to 1.32 s.
			LeanTween.moveLocal(this.m_fireworkHeads[i], this.m_fireworkHeads[i].transform.up * (fireworkTrailRadius * 1.3f), fireworkTrailTime * 1.2f).setEase(LeanTweenType.easeOutExpo).setDelay(0.120000005f);
			LeanTween.alpha(this.m_fireworkHeads[i], 0f, 0.4f).setEase(LeanTweenType.easeInExpo).setDelay(0.92f);
		}
		LeanTween.cancel(base.gameObject);
	}

	private void Update()
	{
	}
}
