/*
 * Button for one level. It shows a one-based number and can be pressed only while its level is not
 * above the stored highscore; pressing it stores the level and starts play.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour
{
	public Text m_text;

	private int m_level;

	public int Level
	{
		get
		{
			return this.m_level;
		}
		set
		{
			this.m_level = value;
			// The stored level is zero-based, so level 0 is shown as 1.
			this.m_text.text = (value + 1).ToString();
			this.UpdateButton();
		}
	}

	private void OnEnable()
	{
		this.UpdateButton();
	}

	public void ButtonClicked()
	{
		og.GameDb.currentLevel = this.Level;
		og.GameMgr.PlayUIButtonClickSfx();
		og.GameMgr.Play();
	}

	private void UpdateButton()
	{
		// With highscore 3, levels 0 to 3 are enabled and level 4 is not.
		base.GetComponent<Button>().interactable = (this.m_level <= og.GameDb.highscore);
	}
}
