using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved state.
/// </summary>
[Serializable]
public class GameDb
{
    /// <summary>
    /// Raise this with each schema change, and add the step from the one before to
    /// OGEngineDmz.PatchValuesForOldUsers.
    /// </summary>
    public const int LatestGameDbSchemaVersion = 4;

    /// <summary>
    /// A saved file without a version comes from the first release.
    /// </summary>
    public int gameDbSchemaVersion = 1;
    public bool isVirginDb = true;
    public int highscore;
    public int currentLevel;
    public bool soundEnabled = true;
    public bool musicEnabled = true;
    public int numOfRetries;
    public int lastScore;
    public int lastHighscore;
    public int totalCoinsEarned;
    public int totalCoinsSpent;
    public int totalCharactersBuy;
    public int totalCharactersRewarded;
    public List<CharacterDb> charactersForCoin = new List<CharacterDb>();
    public List<CharacterDb> charactersForMilestone = new List<CharacterDb>();

    public int TotalCoins
    {
        get { return totalCoinsEarned - totalCoinsSpent; }
    }

    /// <summary>
    /// lastHighscore keeps the highscore from before this game, so callers can tell a new best.
    /// </summary>
    public void SetScore(int score)
    {
        lastScore = score;
        lastHighscore = highscore;
        if (score > highscore)
        {
            highscore = score;
        }
    }
}
