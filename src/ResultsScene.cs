/*
 * Results screen whose retry button plays the click sound and asks the game manager to retry.
 */
using UnityEngine;

public class ResultsScene : OGBaseScene
{
    #region OGBaseScene implementation

    protected override void OnViewEnable()
    {
    }

    protected override void OnViewDisable()
    {
    }

    #endregion // OGBaseScene implementation

    public void RetryButtonClicked()
    {
        og.GameMgr.PlayUIButtonClickSfx();
        og.GameMgr.Retry();
    }
}
