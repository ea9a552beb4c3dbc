/*
 * Connects the game to its Android host activity through a single persistent MonoBehaviour. Start
 * looks up the current activity from UnityPlayer, and each wrapper method below then forwards its
 * call by Java method name, but only when that activity was found. The public JavaAdCallBack and
 * AndroidAdCheck methods take a "flag#key" string and route it by ad key and game mode to the
 * revive, gold and popup controllers. Instance, Awake and the static flag work together so that
 * only one such object survives scene loads.
 */
using UnityEngine;

/// <summary>
/// 这个脚本是unity调用java方法的脚本，建议写到一起
/// </summary>
public class UnityCallJava : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every copy: the first Awake sets it and any later copy destroys
    /// itself. It is never cleared here.
    /// </summary>
    private static bool isExist;
    private static UnityCallJava _instance;
    /// <summary>
    /// Both fields stay null until Start runs. Until then every wrapper below skips its Java call,
    /// and the getters return their defaults.
    /// </summary>
    private AndroidJavaClass m_unityPlayer;//unityplayer对象
    private AndroidJavaObject m_curActivity;//获取当前类的对象

    public static UnityCallJava Instance
    {
        get
        {
            // AddComponent runs Awake straight away, and Awake stores this new component in
            // _instance and marks it DontDestroyOnLoad.
            if (_instance == null)
            {
                _instance = new GameObject("UnityCallJava").AddComponent<UnityCallJava>();
            }

            return _instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        // A scene that holds its own UnityCallJava object keeps only the first one; a second copy,
        // such as one reloaded with a scene, removes its whole GameObject.
        if (!isExist)
        {
            //MonoBehaviour对象不能通过new的方式创建，要用gameobject添加脚本的方式
            DontDestroyOnLoad(gameObject);
            isExist = true;
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // The activity is fetched once here and reused by every call, so a wrapper called earlier
        // in the same frame as Awake does nothing.
        this.m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // 拿到Activity对象供后续使用
        this.m_curActivity = this.m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The banner request goes out as soon as the activity is known, so it needs no caller of
        // its own.
        openAd("banner");
    }

    void ShowSplash()
    {
        if (this.m_curActivity != null)
        {
            openAd("splash");
            Debug.Log("调用了开屏广告!");
        }
    }
    //java回调:广告开始时回调，需检测返回1
    public void JavaAdCallBack(string javaParams)
    {
        // The expected input is "1#home_mfzs": part 0 must parse as an int and part 1 is the ad
        // key. A string with no '#' throws IndexOutOfRangeException, and a flag that is not a
        // number throws FormatException. Extra '#' parts are ignored.
        string[] strs = javaParams.Split('#');
        int isSuccess = int.Parse(strs[0]);
        string adKey = strs[1];
        Debug.Log("Java回调函数  JavaAdCallBack:id=" + isSuccess + "  name=" + adKey);

        // Any key other than the two checked below is logged and then ignored.
        if (adKey == "level_fail_mfzs")
        {
            if (GameData.Instance.m_gameMode == GameData.GameMode.LevelMode)
            {
                if (isSuccess == 1)//广告成功播出
                {
                    // The count is reloaded from PlayerPrefs before the increment, so it lasts
                    // across sessions. For example, a stored 2 becomes 3 and is saved back. Level
                    // and endless mode share the same "ReviveCount" key.
                    GameControll.Instance.m_reviveCount = PlayerPrefs.GetInt("ReviveCount", 0);
                    GameControll.Instance.m_reviveCount++;
                    PlayerPrefs.SetInt("ReviveCount", GameControll.Instance.m_reviveCount);

                    // The second argument tells the controller whether the ad played, so both
                    // branches still end the revive flow.
                    GameControll.Instance.ReviveGame(0, true);
                }
                else//未成功，关闭广告
                {
                    GameControll.Instance.ReviveGame(0, false);
                }
            }
            else if(GameData.Instance.m_gameMode == GameData.GameMode.EndlessMode)
            {
                if (isSuccess == 1)//广告成功播出
                {
                    // This follows the same persist-then-increment steps as level mode, but on the
                    // endless controller's own field.
                    EndlessGameCtrl.Instance.m_reviveCount = PlayerPrefs.GetInt("ReviveCount", 0);
                    EndlessGameCtrl.Instance.m_reviveCount++;
                    PlayerPrefs.SetInt("ReviveCount", EndlessGameCtrl.Instance.m_reviveCount);

                    EndlessGameCtrl.Instance.ReviveGame(0, true);
                }
                else//未成功，关闭广告
                {
                    EndlessGameCtrl.Instance.ReviveGame(0, false);
                }
            }
        }
        else if(adKey == "home_mfzs")
        {
            if (isSuccess == 1)//广告成功播出
            {
                // Each successful home video ad adds a fixed 20 gold.
                GoldManager.Instance.AddGold(20);
            }
            else//未成功，关闭广告
            {
                Debug.Log("看视频失败。。。");
            }
        }
    }

    //java回调:广告是否准备好了，需检测返回1
    public void AndroidAdCheck(string javaParams)
    {
        // This uses the same "flag#key" format and fails the same way on bad input as
        // JavaAdCallBack.
        string[] strs = javaParams.Split('#');
        int isSuccess = int.Parse(strs[0]);
        string adKey = strs[1];

        if (adKey == "level_fail_mfzs")
        {
            if (GameData.Instance.m_gameMode == GameData.GameMode.LevelMode)
            {
                if (isSuccess == 1)//广告已准备好
                {
                    Debug.Log("Unity检查回调:" + adKey + ":广告准备好了");
                    // When the ad is ready, the revive layer goes on with its revive check.
                    ReviveLayer.Instance.CheckReviveResult();
                }
                else//广告未准备好
                {
                    // When no ad is ready, the player is sent down the same path as pressing the
                    // pass button, so the revive screen does not wait forever.
                    ReviveLayer.Instance.OnPassBtnClick();
                    Debug.Log("Unity检查回调:" + adKey + ":广告没准备好");
                }
            }
            else if (GameData.Instance.m_gameMode == GameData.GameMode.EndlessMode)
            {
                if (isSuccess == 1)//广告已准备好
                {
                    Debug.Log("Unity检查回调:" + adKey + ":广告准备好了");
                    EndlessReviveLayer.Instance.CheckReviveResult();
                }
                else//广告未准备好
                {
                    EndlessReviveLayer.Instance.OnPassBtnClick();
                    Debug.Log("Unity检查回调:" + adKey + ":广告没准备好");
                }
            }
        }
        else if (adKey == "home_mfzs")
        {
            if (isSuccess == 1)//广告已准备好
            {
                Debug.Log("Unity检查回调:" + adKey + ":广告准备好了");
                // The home video button is shown only while an ad is reported ready and is hidden
                // otherwise.
                PopLayer.Instance.DisplayVideoBtn(true);
            }
            else//广告未准备好
            {
                Debug.Log("Unity检查回调:" + adKey + ":广告没准备好");
                PopLayer.Instance.DisplayVideoBtn(false);
            }
        }
    }

    #region ***********广告相关的方法************
    /// <summary>
    /// 判断广告是否准备好，结果通过AndroidAdCheck回调
    /// </summary>
    /// <param name="nameAd"></param>
    //1.判断广告是否准备好
    public void isAdReady(string nameAd)
    {
        if (this.m_curActivity != null)
        {
            // Call looks up the Java method by this exact name and argument types on the activity.
            // A mismatch is only found at run time on the Java side.
            m_curActivity.Call("isAdReady", nameAd);
        }
    }

    //2.调用广告
    public void openAd(string nameAd)
    {
        if (this.m_curActivity != null)
        {
            // The same name strings used here, "banner" and "splash", are the ad keys passed to
            // Java.
            m_curActivity.Call("openAd", nameAd);
        }
    }

    //3.关闭广告
    public void closeAd(string nameAd)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("closeAd", nameAd);
        }
    }
    #endregion


    #region ***********兑换码和礼包管理器方法方法************
    /// <summary>
    /// 调用兑换码模块
    /// </summary>
    /// <param name="dhm"></param>
    //1.兑换码
    public void useCDKey(string dhm)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("useCDKey", dhm);
        }
    }

    /// <summary>
    /// 获取礼包礼品控制标记
    /// </summary>
    /// <param name="giftId"></param>
    /// <returns></returns>
    public int getGiftCtrlFlagUse(int giftId)
    {
        if (this.m_curActivity != null)
        {
            // Without an activity this returns 0, so callers cannot tell a real 0 flag from no
            // bridge.
            return m_curActivity.Call<int>("getGiftCtrlFlagUse", giftId);
        }

        return 0;
    }
    #endregion  

    #region ***********游戏退出、更多游戏、活动公告的方法************
    //打开退出游戏界面
    public void openExitGame()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openExitGame");
        }
    }

    //判断是否支持退出
    public bool isSupportExit()
    {
        if (this.m_curActivity != null)
        {
            // Without an activity this returns false, so exit support counts as absent.
            return this.m_curActivity.Call<bool>("isSupportExit");
        }
        return false;
    }

    /// <summary>
    /// 打开活动
    /// </summary>
    public void openActivity()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openActivity");
        }
    }

    /// <summary>
    /// 打开活动公告
    /// </summary>
    public void openActivityNotice()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openActivityNotice");
        }
    }

    /// <summary>
    /// 打开排行榜
    /// </summary>
    public void openRank()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openRank");
        }
    }

    /// <summary>
    /// 打开用户协议
    /// </summary>
    public void openUserAgreement()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openUserAgreement");
        }
    }

    #endregion
    
    #region ***********支付部分************
    //1.请用于支付的方法
    public void orderPay(int payId)
    {
        if (this.m_curActivity != null)
        {
            // The three orderPay overloads pick the Java signature by their argument list: (int),
            // (int, String) or (int, int, String).
            m_curActivity.Call("orderPay", payId);
        }
    }

    //2.请用于支付的方法
    public void orderPay(int payId, string userData)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("orderPay", payId, userData);
        }
    }

    //3.请用于支付的方法
    public void orderPay(int payId, int price, string userData)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("orderPay", payId, price, userData);
        }
    }
    #endregion

    #region ***********更多游戏方法************
    //是否显示更多游戏按钮
    public bool isMoreGameBtn()
    {
        if (this.m_curActivity != null)
        {
            return this.m_curActivity.Call<bool>("isMoreGameBtn");
        }

        return false;
    }

    //打开更多游戏
    public void openMoreGame()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("openMoreGame");
        }
    }
    #endregion
    
    #region ***********自定义事件方法************
    //自定义统计事件，eventId为事件ID
    public void TJCustomEvent(string eventId)
    {
        if (this.m_curActivity != null)
        {
            // The one-argument and two-argument overloads map to two separate Java signatures of
            // TJCustomEvent.
            m_curActivity.Call("TJCustomEvent", eventId);
        }
    }
    // 自定义统计事件，eventId为事件ID，label为关联名称
    public void TJCustomEvent(string eventId, string label)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("TJCustomEvent", eventId, label);
        }
    }
    #endregion
    
    #region ***********震动方法************
    //震动
    public void ShockPhone()
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("ShockPhone");
        }
    }
    #endregion

    #region ***********自定义图标广告相关************
    //图标被点击
    public void OnIconClicked(int id)
    {
        if (this.m_curActivity != null)
        {
            m_curActivity.Call("OnIconClicked", id);
        }
    }

    //获取图片链接
    public string GetIconURL(int id)
    {
        // With no activity, callers get this placeholder text instead of null or an empty string.
        // Code that loads the result as a link receives text that is not a URL.
        string strIconURL = "the iconURL is null...";
        if (this.m_curActivity != null)
        {
            strIconURL = m_curActivity.Call<string>("GetIconURL", id);
        }

        return strIconURL;
    }

    //获取图片的个数
    public int GetIconCount()
    {
        int countIcon = 0;
        if (this.m_curActivity != null)
        {
            // A count of 0 without an activity lets icon loops run zero times rather than call
            // GetIconURL.
            countIcon = m_curActivity.Call<int>("GetIconCount");
        }

        return countIcon;
    }
    #endregion
}
