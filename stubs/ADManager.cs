// Stands in for the ad service: it shows no ads but counts the interstitials asked, and a rewarded
// video counts as watched.
using System;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static ADManager _instance;
    public int inserts;

    void Awake()
    {
        _instance = this;
    }

    public void showVideo(Action onRewarded, Action onFailed)
    {
        onRewarded();
    }

    public void showInsert()
    {
        inserts++;
    }
}
