/// <summary>
/// Shop button for a character unlocked by reaching a score milestone. Each time it is enabled it
/// refreshes from selectedCharacter and does nothing while that is unset. Pressing the lock plays
/// the denied sound, shakes the shop's highscore text and opens the locked dialog with the required
/// value.
/// </summary>
public class MilestoneShopButtonSample : BaseShopButtonSample
{
	public UnityEngine.GameObject m_lockCharacterGObj;
	public UnityEngine.GameObject m_newTagImage;
	private void OnEnable()
	{
		if (this.selectedCharacter == null)
		{
			return;
		}
		this.lockButton.SetActive(this.selectedCharacter.isLocked);
		// The character's value is shown as the points needed, e.g. 50 gives "UNLOCK ON 50PT".
		this.unlockRequirementText.text = "UNLOCK ON " + this.selectedCharacter.value.ToString() + "PT";
		this.m_newTagImage.SetActive(this.selectedCharacter.isNew);
		if (this.selectedCharacter.isNew)
		{
			// Cancelling first stops swings from stacking when the button is enabled again; the
			// tag then rocks between 15 and -15 degrees.
			LeanTween.cancel(this.m_newTagImage);
			LeanTween.rotateZ(this.m_newTagImage, 15f, 0.5f);
			LeanTween.rotateZ(this.m_newTagImage, -15f, 1f).setDelay(0.5f).setLoopPingPong();
		}
		if (this.selectedCharacter.toDisplayNameInShop)
		{
			this.characterNameText.gameObject.SetActive(true);
			this.characterNameText.text = this.selectedCharacter.name;
		}
		else
		{
			this.characterNameText.gameObject.SetActive(false);
		}
		if (this.selectedCharacter.toDisplayDescriptionInShop)
		{
			this.characterDescriptionText.gameObject.SetActive(true);
			this.characterDescriptionText.text = this.selectedCharacter.description;
		}
		else
		{
			this.characterDescriptionText.gameObject.SetActive(false);
		}
	}
	public void OnLockButtonClicked()
	{
		OGAudioMgr.Instance.PlaySfx(ogs.GameMgr.uiButtonDeniedSfx, "volume", 0.5f);
		this.shopScene.GetComponentInChildren<ShopSceneSample>().ShakeHighscoreText();
		this.shopScene.GetComponentInChildren<ShopSceneSample>().ShowMilestoneCharacterLockedDialog(this.selectedCharacter.value);
	}
}
