// Stand-in for the ads service: no ad is ever shown, and a rewarded video that is asked for
// answers "not watched" one frame later, unless a test's own call said to answer "watched" once.
using System;
using System.Collections;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    bool answerWatched;

    public void DisplayAd()
    {
        Debug.Log("Ads: no ad shown");
    }

    /// <summary>For tests only: the next rewarded video answers "watched".</summary>
    public void AnswerNextVideoWatched()
    {
        answerWatched = true;
    }

    public void ShowRewardedVideo(string zone, Action<bool> result)
    {
        StartCoroutine(Answer(result));
    }

    IEnumerator Answer(Action<bool> result)
    {
        yield return null;
        bool watched = answerWatched;
        answerWatched = false;
        result(watched);
    }
}
