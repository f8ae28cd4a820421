/*
 * Names the achievement categories; Nothing, listed first, is the zero default.
 */
using UnityEngine;

public enum AchievementType
{
    Nothing,
    SignInDay,
    GradeNum,
    BestScore,
    GameTimes,
    ReliveTimes,

}
