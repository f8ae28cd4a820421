/*
 * Holds the current and best scores: setting Score broadcasts the change, and BestScore is written
 * through to LocalSave and read back by Init.
 */
using UnityEngine;

public class ScoreMgr : Singleton<ScoreMgr>
{

    private const string BEST_SCORE = "BestScore";

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            // The message carries the difference and then the new total, so raising 10 to 25 sends
            // 15 and 25.
            int changeNum = value - score;
            score = value;
            Send.SendMsg(SendType.ScoreChange, changeNum, score);
        }
    }
    private int score;

    public int BestScore
    {
        get
        {
            return bestScore;
        }
        set
        {
            bestScore = value;
            LocalSave.SetInt(BEST_SCORE, value);
        }
    }
    private int bestScore;

    public void Init()
    {
        bestScore = LocalSave.GetInt(BEST_SCORE);
    }
    public void Clear()
    {

    }
}
