public class ShopSceneSample : OGBaseScene
{
	/// <summary>
	/// Each character preview is scaled so its height becomes this many units.
	/// </summary>
	private const float DefaultCharacterImageHeight = 125f;
	public UnityEngine.Transform m_contentPanel;
	public UnityEngine.GameObject m_coinShopButtonTemplate;
	public UnityEngine.GameObject m_milestoneShopButtonTemplate;
	public UnityEngine.UI.Text m_coinText;
	public UnityEngine.UI.Text m_highscoreText;
	public UnityEngine.GameObject m_milestoneCharacterLockedDialog;
	public UnityEngine.UI.Text m_milestoneLockedMessageText;
	private bool m_isShakingCoinText;
	private bool m_isShakingHghscoreText;
	/// <summary>
	/// Builds one button per coin character and one per milestone character, in that order, under
	/// m_contentPanel.
	/// </summary>
	public override void Init()
	{
		// The milestone template stays hidden so it never shows as an extra button; only its
		// copies are activated.
		this.m_milestoneShopButtonTemplate.SetActive(false);
		foreach (CharacterDb current in OG.Datastore.GameDb.charactersForCoin)
		{
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.m_coinShopButtonTemplate);
			gameObject.transform.SetParent(this.m_contentPanel);
			gameObject.transform.localScale = UnityEngine.Vector3.one;
			gameObject.SetActive(true);
			CoinShopButtonSample component = gameObject.GetComponent<CoinShopButtonSample>();
			component.selectedCharacter = current;
			UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(current.prefabPath));
			gameObject2.transform.SetParent(component.characterGameObject.transform);
			gameObject2.transform.localPosition = UnityEngine.Vector3.zero;
			// Uniform scale from the prefab height, e.g. a 250-high prefab gets 125 / 250 = 0.5; a
			// zero height would give an infinite scale.
			float num = 125f / gameObject2.GetComponent<UnityEngine.RectTransform>().sizeDelta.y;
			gameObject2.transform.localScale = new UnityEngine.Vector3(num, num, 1f);
		}
		foreach (CharacterDb current2 in OG.Datastore.GameDb.charactersForMilestone)
		{
			UnityEngine.GameObject gameObject3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.m_milestoneShopButtonTemplate);
			gameObject3.transform.SetParent(this.m_contentPanel);
			gameObject3.transform.localScale = UnityEngine.Vector3.one;
			gameObject3.SetActive(true);
			MilestoneShopButtonSample component2 = gameObject3.GetComponent<MilestoneShopButtonSample>();
			component2.selectedCharacter = current2;
			UnityEngine.GameObject gameObject4 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(current2.prefabPath));
			gameObject4.transform.SetParent(component2.characterGameObject.transform);
			gameObject4.transform.localPosition = UnityEngine.Vector3.zero;
			float num2 = 125f / gameObject4.GetComponent<UnityEngine.RectTransform>().sizeDelta.y;
			gameObject4.transform.localScale = new UnityEngine.Vector3(num2, num2, 1f);
			// A second copy of the same prefab sits under the lock overlay at the same scale, so
			// the locked look matches the unlocked one.
			UnityEngine.GameObject gameObject5 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(current2.prefabPath));
			gameObject5.transform.SetParent(component2.m_lockCharacterGObj.transform);
			gameObject5.transform.localPosition = UnityEngine.Vector3.zero;
			gameObject5.transform.localScale = new UnityEngine.Vector3(num2, num2, 1f);
		}
	}
	/// <summary>
	/// Coin and best score labels are re-read every time the view is shown, so they reflect
	/// purchases and new scores.
	/// </summary>
	protected override void OnViewEnable()
	{
		this.RefreshView();
	}
	public void RefreshView()
	{
		this.m_highscoreText.text = "BEST " + OG.Datastore.GameDb.highscore.ToString();
		this.m_coinText.text = OG.Datastore.GameDb.TotalCoins.ToString();
	}
	public void OnBackHomeClick()
	{
		ogs.GameMgr.PlayUIButtonClickSfx();
		ogs.GameMgr.GoToHomeScene();
	}
	public void ShowMilestoneCharacterLockedDialog(int highscoreRequired)
	{
		OGAudioMgr.Instance.PlaySfx(ogs.GameMgr.uiButtonDeniedSfx, new object[]
		{
			"volume",
			0.5f
		});
		this.m_milestoneCharacterLockedDialog.SetActive(true);
		// Starts from zero scale so the dialog bounces open from nothing.
		this.m_milestoneCharacterLockedDialog.transform.localScale = UnityEngine.Vector3.zero;
		LeanTween.scale(this.m_milestoneCharacterLockedDialog, UnityEngine.Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBounce);
		this.m_milestoneLockedMessageText.text = string.Format("Reach {0} {1} to unlock this character.", highscoreRequired.ToString(), OGKeySample.GameUnitPlural);
	}
	public void CloseMilestoneLockedDialog()
	{
		// The object is deactivated at once, so the shrink tween is not seen.
		LeanTween.scale(this.m_milestoneCharacterLockedDialog, UnityEngine.Vector3.zero, 0.2f);
		this.m_milestoneCharacterLockedDialog.SetActive(false);
	}
	/// <summary>
	/// The flag ignores repeat taps until the 0.2 second shake has ended.
	/// </summary>
	public void ShakeCoinText()
	{
		if (!this.m_isShakingCoinText)
		{
			this.m_isShakingCoinText = true;
			base.StartCoroutine("ShakeCoin");
		}
	}
	public void ShakeHighscoreText()
	{
		if (!this.m_isShakingHghscoreText)
		{
			this.m_isShakingHghscoreText = true;
			base.StartCoroutine("ShakeHighscore");
		}
	}
	private System.Collections.IEnumerator ShakeCoin()
	{
		OGCommonAnimations.Instance.ShakeGameObject(this.m_coinText.gameObject, 0.2f, 0.2f);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		// Cleared only after the wait so a shake already running is not restarted.
		this.m_isShakingCoinText = false;
		yield break;
	}
	private System.Collections.IEnumerator ShakeHighscore()
	{
		OGCommonAnimations.Instance.ShakeGameObject(this.m_highscoreText.gameObject, 0.2f, 0.2f);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		this.m_isShakingHghscoreText = false;
		yield break;
	}
}
