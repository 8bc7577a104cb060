/*
 * Runs the daily login bonus. Start asks the server for a login only when SaveData.TutorialPlay is
 * 1. On success it records the seconds left until the server's next midnight. If the response
 * holds a user with a generateId, it builds the seven-day reward table and one icon per day, then
 * calls Login(true). Login(true) advances the login counters, adds the coins, fills and shows the
 * dialog, and marks earlier days claimed and the rest pending. Setting the static LoginFlg runs
 * Login(true) again from Update. Update counts a timer down each frame and, about 41 frames after
 * a claim, switches the claimed day's icon to its second state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ログインボーナス管理クラス
/// </summary>
public class LoginBonusManager : MonoBehaviour
{
    /// <summary>
    /// One day's reward: the gift type and how many are given.
    /// </summary>
    public class DLB
    {
        public GiftType giftType;
        public int giftNum = 1;
        public DLB(GiftType giftType, int giftNum)
        {
            this.giftType = giftType;
            this.giftNum = giftNum;
        }
    }

    public enum GiftType
    {
        /// <summary>
        /// Gift type values index giftSpriteList and both item-name arrays, so those need an entry
        /// at each value.
        /// </summary>
        Diamond1,//コイン
    }

    public List<Sprite> giftSpriteList = new List<Sprite>();

    /// <summary>
    /// Static, so the reward table built by one instance is the one Login reads.
    /// </summary>
    public static List<DLB> LoginBonusList = new List<DLB>();

    [SerializeField]
    GameObject loginBonusDialog;
    [SerializeField]
    Image coinGetImage;
    [SerializeField]
    Text coinGetNumText;
    [SerializeField]
    Text totalText;
    [SerializeField]
    Text continuousText;
    [SerializeField]
    Text coinGetText;

    [SerializeField]
    LoginBonusIcon loginBonusIconOriginal;

    /// <summary>
    /// Icons are cloned from the template once and reused by later calls.
    /// </summary>
    List<LoginBonusIcon> loginBonusIconArray;
    LoginBonusIcon nowIcon;

    int continiousKeep;

    float timer = 0.0f;

    bool loginFlg = false;

    public static bool ReceiveFlg = false;
    /// <summary>
    /// Seconds until the next server day; stays at 999999 until a login response arrives.
    /// </summary>
    public static float LoginRestTimer = 999999.0f;

    void Start()
    {
        if (SaveData.TutorialPlay == 1)
        {
            LoginBonusJudge();
        }
    }

    public static DateTime LoginTime = new DateTime();
    public static bool LoginFlg = false;

    void Update()
    {
        // The static request is cleared before Login runs, so each set of the flag grants one
        // claim.
        if (LoginFlg)
        {
            LoginFlg = false;
            Login(true);
            Debug.Log("【ログインボーナス判定】 判定時 " + LoginTime);
        }

        // The timer drops per frame, not per second: from 1.0 it goes below -1.0 on about the 41st
        // frame.
        timer -= 0.05f;
        if (loginFlg)
        {
            if (timer < -1.0f)
            {
                // ContinuousLoginSub is 1-based, so subtracting 1 gives the claimed day's icon.
                loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object1.SetActive(false);
                loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object2.SetActive(true);
                loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object3.SetActive(false);
            }
        }

        RewardCheck();
    }

    public static void BonusLogin(DateTime loginTime)
    {
    }

    #region ログインボーナス判定
    /// <summary>
    /// ログインボーナス判定
    /// </summary>
    void LoginBonusJudge()
    {
        JALNEDOR.UserDataManager.Login(json =>
        {
            ReceiveFlg = true;
            // DateTime.Parse throws on a malformed server time string.
            DateTime serverTime = DateTime.Parse(json.serverDateTime);
            DateTime sumTime = serverTime + new TimeSpan(1, 0, 0, 0);
            // Adding a day and keeping only the date gives the next midnight: a server time of
            // 23:30 leaves 1800 seconds.
            LoginRestTimer = (float)(new DateTime(sumTime.Year, sumTime.Month, sumTime.Day) - serverTime).TotalSeconds;
            // Without a user or generateId no bonus is given, but ReceiveFlg and LoginRestTimer
            // are already updated.
            if (json.user == null || string.IsNullOrEmpty(json.user.generateId))
            {
                UnityEngine.Debug.Log("ログインボーナス：受け取れない");
                return;
            }

            UnityEngine.Debug.Log("ログインボーナス：受け取れる");
            LoginBonusGet();
        }, () =>
        {
            UnityEngine.Debug.Log("ログインボーナス：受け取れない");
        });
    }

    #endregion

    public static string[] jpItemNameString =
    {
        "コイン",
    };

    public static string[] usItemNameString =
    {
        "Coin",
    };

    #region ログインボーナス特典セット
    /// <summary>
    /// ログインボーナス特典セット
    /// </summary>
    public void LoginBonusGet()
    {
        // Seven days in cycle order; days 3 and 6 give 10, day 7 gives 20, the rest give 5.
        List<DLB> bonusArray = new List<DLB>();
        bonusArray.Add(new DLB(GiftType.Diamond1, 5));
        bonusArray.Add(new DLB(GiftType.Diamond1, 5));
        bonusArray.Add(new DLB(GiftType.Diamond1, 10));
        bonusArray.Add(new DLB(GiftType.Diamond1, 5));
        bonusArray.Add(new DLB(GiftType.Diamond1, 5));
        bonusArray.Add(new DLB(GiftType.Diamond1, 10));
        bonusArray.Add(new DLB(GiftType.Diamond1, 20));

        LoginBonusList = bonusArray;

        // The template stays hidden; only its clones are shown.
        loginBonusIconOriginal.gameObject.SetActive(false);

        if (loginBonusIconArray == null || loginBonusIconArray.Count == 0)
        {
            loginBonusIconArray = new List<LoginBonusIcon>();

            int count = LoginBonusList.Count;

            for (int i = 0; i < count; i++)
            {
                LoginBonusIcon create = Instantiate(loginBonusIconOriginal);

                // Each clone copies the template's parent, scale and position.
                create.transform.SetParent(loginBonusIconOriginal.transform.parent);
                create.transform.localScale = loginBonusIconOriginal.transform.localScale;
                create.transform.position = loginBonusIconOriginal.transform.position;
                loginBonusIconArray.Add(create);
                loginBonusIconArray[i].numText.text = "x" + LoginBonusList[i].giftNum;
                // The sprite is chosen by the gift type's numeric value.
                loginBonusIconArray[i].giftImage.sprite = giftSpriteList[(int)LoginBonusList[i].giftType];
                create.gameObject.SetActive(true);
            }
        }

        timer = 1.0f;

        // Grants today's reward and lays out the icons before the claim is reported.
        Login(true);

        // Reports the claim to the server with no success or failure callbacks.
        JALNEDOR.UserDataManager.LoginGetSend(null, null);
    }

    /// <summary>
    /// isGet true grants a reward; false only refreshes the icons. It hides the dialog first and
    /// returns early when no reward table exists.
    /// </summary>
    void Login(bool isGet)
    {
        if (loginBonusDialog.activeSelf)
        {
            loginBonusDialog.SetActive(false);
        }
        if (LoginBonusList == null || LoginBonusList.Count <= 0)
        {
            return;
        }

        if (isGet)
        {
            loginFlg = true;

            timer = 1.0f;

            SaveData.FirstLoginAction = 1;

            SaveData.ContinuousLogin++;
            // ContinuousLoginSub cycles 1 to 7: a value of 7 becomes 8 and wraps to 1, paying the
            // day-1 reward again.
            SaveData.ContinuousLoginSub++;
            if (SaveData.ContinuousLoginSub >= 8)
            {
                SaveData.ContinuousLoginSub = 1;
            }
            SaveData.TotalLogin++;

            DLB bonus = LoginBonusList[SaveData.ContinuousLoginSub - 1];
            int giftType = (int)bonus.giftType;
            int giftNum = bonus.giftNum;
            string giftName = string.Empty;

            coinGetImage.sprite = giftSpriteList[(int)bonus.giftType];
            coinGetNumText.text = "+" + giftNum.ToString();

            // Languages other than Japanese and English use the Japanese item name.
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    giftName = jpItemNameString[giftType];
                    break;
                case Language.LANGUAGE.English:
                    giftName = usItemNameString[giftType];
                    break;
                default:
                    giftName = jpItemNameString[giftType];
                    break;
            }

            // Only Diamond1 exists, and it adds to the saved coin count.
            switch ((GiftType)(giftType))
            {
                case GiftType.Diamond1:
                    SaveData.CoinCount += giftNum;
                    break;
            }

            // This switch has no default, so other languages leave the dialog text unchanged.
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    totalText.text = "通算ログイン\n" + SaveData.TotalLogin + "日目";
                    continuousText.text = "連続ログイン日数 " + SaveData.ContinuousLogin + "日目";
                    coinGetText.text = giftName + "を" + giftNum + "個ゲットしました！";

                    break;
                case Language.LANGUAGE.English:
                    totalText.text = "Login Day " + SaveData.TotalLogin + " !";
                    continuousText.text = "Consecutive Login Bonus!  Login Day " + SaveData.ContinuousLogin + " !";
                    coinGetText.text = "You got " + giftNum + " " + giftName + " !";
                    break;
            }

            if (!loginBonusDialog.activeSelf)
            {
                loginBonusDialog.SetActive(true);
            }

            Debug.Log("<color=#e0ffff>【ログインボーナス】" + giftName + "を" + giftNum + "個入手</color>");
        }

        // Maps the running streak to a 0 to 6 day slot: 7 gives 6, 8 gives 0, 10 gives 2.
        if (SaveData.ContinuousLogin % 7 == 0)
        {
            continiousKeep = 6;
        }
        else
        {
            continiousKeep = SaveData.ContinuousLogin % 7 - 1;
        }

        for (int i = 0; i < loginBonusIconArray.Count; i++)
        {
            if (loginBonusIconArray[i] == null)
            {
                continue;
            }

            if (i == SaveData.ContinuousLoginSub - 1)
            {
                nowIcon = loginBonusIconArray[i];
            }

            // The current and later days show object1; earlier days show object3. Update later
            // switches the current day to object2.
            if (i >= SaveData.ContinuousLoginSub - 1)
            {
                nowIcon = loginBonusIconArray[i];
                loginBonusIconArray[i].object1.SetActive(true);
                loginBonusIconArray[i].object2.SetActive(false);
                loginBonusIconArray[i].object3.SetActive(false);
            }

            if (i < SaveData.ContinuousLoginSub - 1)
            {
                loginBonusIconArray[i].object1.SetActive(false);
                loginBonusIconArray[i].object2.SetActive(false);
                loginBonusIconArray[i].object3.SetActive(true);
            }
        }

        for (int i = 0; i < loginBonusIconArray.Count; i++)
        {
            if (loginBonusIconArray[i] == null)
            {
                continue;
            }

            // Earlier days hide their coin group; the current and later days show it.
            if (i < SaveData.ContinuousLoginSub - 1)
            {
                loginBonusIconArray[i].coinParent.gameObject.SetActive(false);
            }
            else
            {
                loginBonusIconArray[i].coinParent.gameObject.SetActive(true);
            }
        }

        // Writes PlayerPrefs to disk.
        PlayerPrefs.Save();
    }
    #endregion

    [SerializeField]
    GameObject hintAdMobDialog;

    [SerializeField]
    GameObject rewardGetDialog;

    public void VideoShow()
    {
        // Starts a rewarded ad and passes GetItem as the callback.
        AdReward.Instance.RewardStart(GetItem);
    }

    bool videoShown = false;
    public void GetItem()
    {
        // Sets a flag that RewardCheck reads each frame from Update.
        videoShown = true;
    }

    void RewardCheck()
    {
        if (videoShown)
        {
        }
    }
}
