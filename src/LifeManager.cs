/*
 * Keeps a life count that refills by one per recovery interval up to a maximum. SaveData holds the
 * count, a countdown to the next life and the time the countdown last restarted. On start and on
 * resume, AwakeLifeCheck catches up on the wall-clock time since then; while running, Update ticks
 * the countdown. RecoveryTimeCheck formats the remaining time as mm:ss.
 */
using UnityEngine;
using System;

public class LifeManager : MonoBehaviour
{
    /// <summary>
    /// Set by a catch-up pass so that the next Update skips one tick, then cleared in that Update.
    /// </summary>
    static bool lifeCheck = false;

 
    // Use this for initialization
    void Start()
    {
        AwakeLifeCheck();
    }

    // Update is called once per frame
    void Update()
    {
        if (SaveData.LifeCount < ServerSave.LifeMax && !lifeCheck)
        {
            LifeRecoveryUpdate();
        }

        if (lifeCheck)
        {
            lifeCheck = false;

        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause == false) // 復帰するとき
        {
            AwakeLifeCheck();
            Debug.Log("復帰でのライフ確認");
        }
    }

    public static void AwakeLifeCheck()
    {

        if (SaveData.LifeCount >= ServerSave.LifeMax)
        {
            return;
        }

        lifeCheck = true;

        int recoveryTime = ServerSave.LifeRecoveryTime;
        DateTime nowTime = DateTime.Now;
        DateTime pauseTime = DateTime.Parse(SaveData.LifeMoveTime);


        double passSeconds = (nowTime - pauseTime).TotalSeconds;



        // Seconds until full. For example, 2 lives short with a 300 second interval needs 600.
        float needTime = (ServerSave.LifeMax - SaveData.LifeCount) * recoveryTime;

        Debug.Log( "---------------------------------------" + passSeconds +"秒たっている" + "  "
            +needTime + "秒必要 -------------------------");

        //経過時間が満タンまでに必要な時間を超えたら全快にする
        if (passSeconds >= needTime)
        {
            SaveData.LifeCount = ServerSave.LifeMax;
            SaveData.LifeCounter = 0;
        }
        else
        {
            // Counts whole elapsed intervals, capped at the number of missing lives: 700 seconds
            // at 300 per life gives 2. The saved time advances by exactly those intervals, so the
            // leftover 100 seconds still count, and the countdown becomes 300 - 100 = 200.
            int addCount = Mathf.Clamp((int)(passSeconds / recoveryTime), 0, (ServerSave.LifeMax -  SaveData.LifeCount));
            SaveData.LifeCount = SaveData.LifeCount + addCount;


            if (addCount > 0)
            {
                TimeSpan ts = new TimeSpan(0, 0, recoveryTime * addCount);
                Debug.Log(pauseTime + "のところから"+ (pauseTime + ts) + "に変化した");
                pauseTime = pauseTime + ts;
                SaveData.LifeMoveTime = pauseTime.ToString();
            }


            SaveData.LifeCounter = recoveryTime - ((float)passSeconds % recoveryTime);
        }




    }



    /// <summary>
    /// ライフ回復時間が経過したか判定
    /// </summary>
    void LifeRecoveryUpdate()
    {
        // Uses unscaled time, so recovery keeps running when the time scale is changed or set to
        // zero.
        SaveData.LifeCounter -= Time.unscaledDeltaTime;
        if (SaveData.LifeCounter <= 0)
        {
            SaveData.LifeCount++;
            // A new interval starts from now only while lives are still missing; at the maximum,
            // the countdown rests at 0.
            if (SaveData.LifeCount < ServerSave.LifeMax)
            {
                SaveData.LifeCounter = ServerSave.LifeRecoveryTime; ;
                SaveData.LifeMoveTime = DateTime.Now.ToString();
            }
            else
            {
                SaveData.LifeCounter = 0;
            }
        }
    }

    /// <summary>
    /// ライフを消費 -1下回ったら使用fail 使用出来たらtrue
    /// </summary>
    /// <param name="useCount"></param>
    public static bool UseLife(int useCount = 1)
    {

        bool use = false;

        int saveCountAfter = (SaveData.LifeCount - useCount);

        if (saveCountAfter < 0)
        {
            return use;
        }

        #region//フルの数いかっていて、かつカウンターが0なら
        // The countdown starts only when it is idle and the new count is below the maximum, so
        // spending during recovery keeps the running timer. With a maximum of 5, spending from 5
        // starts it; spending again from 4 does not.
        if ((saveCountAfter <= (ServerSave.LifeMax - 1)) && (SaveData.LifeCounter <= 0))
        {
            SaveData.LifeCounter = ServerSave.LifeRecoveryTime;
            SaveData.LifeMoveTime = DateTime.Now.ToString();
            Debug.Log("時間計測開始");
        }
        use = true;
        #endregion
        SaveData.LifeCount = saveCountAfter;

        return use;
    }

    /// <summary>
    /// ライフ回復 一回払った時間はそのままに加算
    /// </summary>
    /// <param name="addLife"></param>
    public static void LifeAdd(int addLife)
    {

        // The count may pass the maximum. Once the maximum is reached or passed, the countdown
        // stops.
        SaveData.LifeCount += addLife;

        if (SaveData.LifeCount >= ServerSave.LifeMax)
        {
            SaveData.LifeCounter = 0;
        }
    }

    /// <summary>
    /// 次のライフ回復までの時間を返す
    /// </summary>
    /// <returns></returns>
    public static string RecoveryTimeCheck()
    {
        string recoveryTimer = string.Empty;

        // One second is added, so a countdown of 59.5 shows 01:00.
        float recoveryTime = SaveData.LifeCounter + 1;

        if (SaveData.LifeCount >= ServerSave.LifeMax)
        {
            return string.Empty;

        }

        int minutes = (int)(recoveryTime / 60);
        int seconds = (int)(recoveryTime % 60);

        recoveryTimer = minutes.ToString("00") + ":" + seconds.ToString("00");

        return recoveryTimer;
    }



}
