/*
 * Awards points for a correctly answered word and unlocks achievements from the running total.
 * Score reads GlobalConstant.correctAnsWord, adds points by the word's difficulty tier from Read's
 * lists, and shows the new GlobalConstant.score in the sprite font. It then checks count-based
 * achievements and score-threshold achievements. Each unlock is recorded locally at 100 percent,
 * posted to Google when online or shown as a pop-up otherwise, and pays coins in both cases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using IxlaVel.Gaming.Engine;
using System.Linq;


public class ScoreSystem : MonoBehaviour
{
    public exSpriteFont score;

    int scoreAchievements;
    int objectAchievement;
    float scoreAchievement;
    // Use this for initialization


    void Start()
    {
        score.text = GlobalConstant.score.ToString();
    }
    
    public void Score()
    {
        // Tiers are tested easy, medium, hard in that order, so a word found in several lists
        // scores at the first. List lookups are case-sensitive, while the listed number words are
        // compared in lower case. Points are length times 1, 2 or 3: a five-letter medium word
        // adds 10. A word in no tier adds nothing but still counts toward object achievements.
        if (Read.EasyWordList.Contains(GlobalConstant.correctAnsWord) || GlobalConstant.correctAnsWord.ToLower() == "six" || GlobalConstant.correctAnsWord.ToLower() == "two")
        {
            GlobalConstant.score = GlobalConstant.score + GlobalConstant.correctAnsWord.Length;
        }
        else if (Read.MediumWordList.Contains(GlobalConstant.correctAnsWord) || GlobalConstant.correctAnsWord.ToLower() == "three" || GlobalConstant.correctAnsWord.ToLower() == "four" || GlobalConstant.correctAnsWord.ToLower() == "five")
        {
            GlobalConstant.score = GlobalConstant.score + (GlobalConstant.correctAnsWord.Length) * 2;
        }
        else if (Read.HardWordList.Contains(GlobalConstant.correctAnsWord) || GlobalConstant.correctAnsWord.ToLower() == "seven")
        {
            GlobalConstant.score = GlobalConstant.score + (GlobalConstant.correctAnsWord.Length) * 3;
           
        }
        scoreAchievement = GlobalConstant.score;
        score.text = GlobalConstant.score.ToString();
        ObjectAchievements();
        ScoreAchievements();
    }

    void ObjectAchievements()
    {
        // Counts calls to Score on this instance, starting at 0 for each new component; an
        // achievement unlocks when its value in ObjectAchievements equals this count exactly.
        objectAchievement++;
        if (GlobalConstant.ObjectAchievements.Values.Contains(objectAchievement))
        {
            // Single throws if two achievements share the same count.
            string dkey = GlobalConstant.ObjectAchievements.Single(pair => pair.Value == objectAchievement).Key;
            if (!_PGS.PlayerProgress.LocalAchievements.IsAchieved(dkey))
            {
                _PGS.PlayerProgress.LocalAchievements.Report(dkey, 100f);
                if (GameEngine.IsInternetConnection())
                {
                    GoogleLeaderBoard.ReportAchievement(_PGS.PlayerProgress.LocalAchievements.Get(dkey).GoogleAchievementID);
                    _PGS.PlayerProgress.LocalAchievements.Get(dkey).IsPosted = true;
                }
                else
                {
                    PowerUps.AchievementPopUp(_PGS.PlayerProgress.LocalAchievements.Get(dkey).Name, dkey);
                }
                PowerUps.AchievementCoins();
            }
        }
    }

    void ScoreAchievements()
    {
        foreach (KeyValuePair<string, int> pair in GlobalConstant.ScoreAchievements)
        {
            string dkey = pair.Key;
            int dvalue = pair.Value;
            {
                // Every threshold at or below the score is checked, so one call can unlock several
                // achievements; already achieved ones are skipped.
                if (dvalue <= scoreAchievement)
                {
                    if (!_PGS.PlayerProgress.LocalAchievements.IsAchieved(dkey))
                    {
                        _PGS.PlayerProgress.LocalAchievements.Report(dkey, 100f);
                        if (GameEngine.IsInternetConnection())
                        {
                            GoogleLeaderBoard.ReportAchievement(_PGS.PlayerProgress.LocalAchievements.Get(dkey).GoogleAchievementID);
                            _PGS.PlayerProgress.LocalAchievements.Get(dkey).IsPosted = true;
                        }
                        else
                        {
                            PowerUps.AchievementPopUp(_PGS.PlayerProgress.LocalAchievements.Get(dkey).Name, dkey);
                        }
                        PowerUps.AchievementCoins();
                    }
                }
            }
        }
    }
}
