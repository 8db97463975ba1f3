/*
 * Counts down from currTime once per second, showing the number plus a localized suffix, and
 * invokes callBack when the count reaches zero or when the back button is clicked.
 */
using UnityEngine;
using System;

public class BattleResultAutoGoCity : MonoBehaviour {

    private UILabel lab_countdown;
    private Button btn_back;

    public int currTime = 10;
    private float lastUpdateTime;

    public Action callBack;

    void Awake()
    {
        lab_countdown = NGUITools.FindInChild<UILabel>(gameObject, "countdown");
        btn_back = NGUITools.FindInChild<Button>(gameObject, "btn_back");

        btn_back.onClick = OnBackClick;

        UpdateTimeLab();
    }

    private void OnBackClick(GameObject go)
    {
        if (callBack != null)
        {
            callBack();
        }

    }

    private void UpdateTimeLab()
    {
        lab_countdown.text = currTime + LanguageManager.GetWord("BattleResultAutoGoCity_100");
    }

    void Update()
    {
        // lastUpdateTime starts at 0, so the first tick happens once Time.time reaches 1. Each
        // later tick needs at least a full second of game time since the previous one, so a slow
        // frame delays the tick instead of skipping one.
        if (Time.time - lastUpdateTime >= 1)
        {
            lastUpdateTime = Time.time;
            currTime--;
            if (currTime <= 0)
            {
                if (callBack != null)
                {
                    callBack();
                }
            }

            UpdateTimeLab();
        }

    }

}
