/// <summary>
/// Shop screen. On Init it fills a content panel with one button per coin-bought character and one
/// per milestone character, each holding an instance of that character's prefab scaled to a fixed
/// height. Enabling the view refreshes the highscore and coin labels from stored data. It also
/// provides the locked-milestone dialog and brief shake effects for those two labels.
/// </summary>
public class ShopSceneSample : OGBaseScene
{
	private const float DefaultCharacterImageHeight = 125f;
	public UnityEngine.Transform m_contentPanel;
	public UnityEngine.GameObject m_coinShopButtonTemplate;
	public UnityEngine.GameObject m_milestoneShopButtonTemplate;
	public UnityEngine.UI.Text m_coinText;
	public UnityEngine.UI.Text m_highscoreText;
	public UnityEngine.GameObject m_milestoneCharacterLockedDialog;
	public UnityEngine.UI.Text m_milestoneLockedMessageText;
	private bool m_isShakingCoinText;
	private bool m_isShakingHighscoreText;
	public override void Init()
	{
		this.m_milestoneShopButtonTemplate.SetActive(false);
		foreach (CharacterDb character in OG.Datastore.GameDb.charactersForCoin)
		{
			UnityEngine.GameObject button = UnityEngine.Object.Instantiate(this.m_coinShopButtonTemplate);
			button.transform.SetParent(this.m_contentPanel);
			// SetParent keeps the world scale by default, so the local scale is set back to one
			// afterwards.
			button.transform.localScale = UnityEngine.Vector3.one;
			button.SetActive(true);
			CoinShopButtonSample shopButton = button.GetComponent<CoinShopButtonSample>();
			shopButton.selectedCharacter = character;
			UnityEngine.GameObject characterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(character.prefabPath));
			characterObj.transform.SetParent(shopButton.characterGameObject.transform);
			characterObj.transform.localPosition = UnityEngine.Vector3.zero;
			// This scale gives the prefab's RectTransform a height of 125 units; a prefab 250 high
			// gets scale 0.5.
			float scale = DefaultCharacterImageHeight / characterObj.GetComponent<UnityEngine.RectTransform>().sizeDelta.y;
			characterObj.transform.localScale = new UnityEngine.Vector3(scale, scale, 1f);
		}
		foreach (CharacterDb character in OG.Datastore.GameDb.charactersForMilestone)
		{
			UnityEngine.GameObject button = UnityEngine.Object.Instantiate(this.m_milestoneShopButtonTemplate);
			button.transform.SetParent(this.m_contentPanel);
			button.transform.localScale = UnityEngine.Vector3.one;
			button.SetActive(true);
			MilestoneShopButtonSample shopButton = button.GetComponent<MilestoneShopButtonSample>();
			shopButton.selectedCharacter = character;
			UnityEngine.GameObject characterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(character.prefabPath));
			characterObj.transform.SetParent(shopButton.characterGameObject.transform);
			characterObj.transform.localPosition = UnityEngine.Vector3.zero;
			float scale = DefaultCharacterImageHeight / characterObj.GetComponent<UnityEngine.RectTransform>().sizeDelta.y;
			characterObj.transform.localScale = new UnityEngine.Vector3(scale, scale, 1f);
			// A second copy of the prefab goes under the lock overlay, reusing the scale computed
			// for the first so that both copies appear the same size.
			UnityEngine.GameObject lockCharacterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(character.prefabPath));
			lockCharacterObj.transform.SetParent(shopButton.m_lockCharacterGObj.transform);
			lockCharacterObj.transform.localPosition = UnityEngine.Vector3.zero;
			lockCharacterObj.transform.localScale = new UnityEngine.Vector3(scale, scale, 1f);
		}
	}
	protected override void OnViewEnable()
	{
		this.RefreshView();
	}
	public void RefreshView()
	{
		// The labels are reread from stored data each time the view is enabled, e.g. "BEST 12".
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
		OGAudioMgr.Instance.PlaySfx(ogs.GameMgr.uiButtonDeniedSfx, "volume", 0.5f);
		this.m_milestoneCharacterLockedDialog.SetActive(true);
		this.m_milestoneCharacterLockedDialog.transform.localScale = UnityEngine.Vector3.zero;
		// The dialog pops in from zero scale with a bouncing 0.2 s tween.
		LeanTween.scale(this.m_milestoneCharacterLockedDialog, UnityEngine.Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBounce);
		// The message puts the required score before the plural unit name taken from OGKeySample.
		this.m_milestoneLockedMessageText.text = string.Format("Reach {0} {1} to unlock this character.", highscoreRequired.ToString(), OGKeySample.GameUnitPlural);
	}
	public void CloseMilestoneLockedDialog()
	{
		LeanTween.scale(this.m_milestoneCharacterLockedDialog, UnityEngine.Vector3.zero, 0.2f);
		this.m_milestoneCharacterLockedDialog.SetActive(false);
	}
	public void ShakeCoinText()
	{
		// The flag blocks overlapping shakes. ShakeCoin clears it after 0.2 s, so repeat requests
		// within that time are ignored.
		if (!this.m_isShakingCoinText)
		{
			this.m_isShakingCoinText = true;
			// The coroutine is started by name, so the method must keep the name ShakeCoin.
			base.StartCoroutine("ShakeCoin");
		}
	}
	public void ShakeHighscoreText()
	{
		if (!this.m_isShakingHighscoreText)
		{
			this.m_isShakingHighscoreText = true;
			// As with the coin text, the flag stays set until ShakeHighscore finishes its 0.2 s
			// wait.
			base.StartCoroutine("ShakeHighscore");
		}
	}
	private System.Collections.IEnumerator ShakeCoin()
	{
		OGCommonAnimations.Instance.ShakeGameObject(this.m_coinText.gameObject, 0.2f, 0.2f);
		// The wait matches the shake's duration before the flag is cleared.
		yield return new UnityEngine.WaitForSeconds(0.2f);
		this.m_isShakingCoinText = false;
	}
	private System.Collections.IEnumerator ShakeHighscore()
	{
		OGCommonAnimations.Instance.ShakeGameObject(this.m_highscoreText.gameObject, 0.2f, 0.2f);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		this.m_isShakingHighscoreText = false;
	}
}
