/*
 * Detail panel for one skin, opened by activating it after a tile is clicked. On enable it wires
 * its four buttons, swaps the left-hand preview for a fresh clone of SkinManger.m_curSkin, and
 * fills in name, description and unlock progress from GameData's record for the skin ID. Update
 * repeats that fill every frame, so progress and buttons track PlayerPrefs. Buy spends gold and
 * marks the skin open and new, Use stores it as the current skin and reloads MainScene, and Play
 * closes the skin screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UnlockLayer : MonoBehaviour {
    // 解锁界面左侧皮肤父物体
    public Transform m_skinImgParent;
    
    // 按钮
    public Button m_closeBtn;// 关闭按钮
    public Button m_buyBtn;// 购买按钮
    public Button m_useBtn;// 使用按钮
    public Button m_playBtn;// 跳到关卡界面按钮
   
    // Text
    public Text m_skinName;// 皮肤名字文本
    public Text m_skinText;// 皮肤描述
    public Text m_skinTask;// 皮肤解锁进度
    // 解锁标记
    public GameObject m_taskMark;
    // 弹出层
    public GameObject m_popLayer;
    

    // 克隆出来的物体
    private GameObject m_skin;
    
    // skinID
    private int skinID;


    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so reopening the panel does not stack
        // duplicate handlers.
        m_closeBtn.onClick.AddListener(OnCloseBtnClick);
        m_buyBtn.onClick.AddListener(OnBuyBtnClick);
        m_useBtn.onClick.AddListener(OnUseBtnClick);
        m_playBtn.onClick.AddListener(OnPlayBtnClick);

        
        //解锁界面左侧皮肤初始化
        skinID = SkinManger.Instance.m_curSkinID;
        // 清除上一个皮肤的完成标记
        m_skinTask.color = Color.black;
        // Colour and mark are reset before ShowLayerInit, which turns them on only when a
        // condition is met, so a previous skin's completed state does not carry over.
        m_taskMark.SetActive(false);
        // 删除左侧物体
        if (m_skinImgParent.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so the old preview still exists while
            // the new clone is added beside it.
            Destroy(m_skinImgParent.GetChild(0).gameObject);
        }
        // 实例化物体
        m_skin = Instantiate(SkinManger.Instance.m_curSkin, m_skinImgParent);
        ShowLayerInit(m_skin);
    }

    private void OnDisable()
    {
        m_closeBtn.onClick.RemoveListener(OnCloseBtnClick);
        m_buyBtn.onClick.RemoveListener(OnBuyBtnClick);
        m_useBtn.onClick.RemoveListener(OnUseBtnClick);
        m_playBtn.onClick.RemoveListener(OnPlayBtnClick);
    }
   
	
	// Update is called once per frame
	void Update () {

        // Re-running the whole setup each frame keeps text, mark and buttons in step with
        // PlayerPrefs, e.g. right after a purchase.
        ShowLayerInit(m_skin);
    }
    /// <summary>
    /// 显示Layer初始化
    /// </summary>
    /// <param name="skin"></param>
    private void ShowLayerInit(GameObject skin)
    {
        // 设置物体名称
        string objName = string.Format("skinImg{0}", skinID);
        // Instantiate appends "(Clone)" to names; renaming gives the form SkinImgManger parses,
        // e.g. skinImg5 rather than skinImg5(Clone), and the child's Button is then disabled so
        // the preview cannot reopen this panel.
        skin.name = objName;
        //设置物体的位置
        skin.GetComponent<RectTransform>().anchoredPosition = new Vector2(70, -78);
        // 让物体里的组件子物体不能点击
        skin.transform.GetChild(0).GetComponent<Button>().enabled = false;

        // 获取对应的皮肤数据
        XmlReader.SkinData skinData = GameData.Instance.m_dataSD[skinID];
        // 皮肤描述
        m_skinText.text = skinData.Description;
        // 皮肤名字
        m_skinName.text = skinData.SkinName;

        //皮肤解锁进度初始化
        string unlockType = skinData.UnlockType;
        // An UnlockType matching none of these strings leaves the task text as the previous call
        // set it.
        if (unlockType == "PassLevel")
        {
            // One is taken from the stored GameLevel, whose default is 1, so a fresh player sees
            // 0/N; e.g. GameLevel 6 against a condition of 5 shows 5/5 and completes.
            int gameLevel = PlayerPrefs.GetInt("GameLevel", 1) - 1;
            string gameLevelText = string.Format("{0}/{1}", gameLevel, skinData.UnlockConditions);
            m_skinTask.text = gameLevelText;
            // The mark turns green once met; it is reset each time the layer opens.
            if (gameLevel >= skinData.UnlockConditions)
            {
                m_taskMark.SetActive(true);
                m_skinTask.color = Color.green;
            }

        }
        else if (unlockType == "GameNumber")
        {
            // Each remaining counter has its own PlayerPrefs key, defaults to 0 and completes at
            // UnlockConditions or above, e.g. 3 games against 3 turns green.
            int gameCount = PlayerPrefs.GetInt("GameCount", 0);
            string gameCountText = string.Format("{0}/{1}", gameCount, skinData.UnlockConditions);
            m_skinTask.text = gameCountText;
            if (gameCount >= skinData.UnlockConditions)
            {
                m_taskMark.SetActive(true);
                m_skinTask.color = Color.green;
            }
        }
        else if (unlockType == "MaxStage")
        {
            int maxStage = PlayerPrefs.GetInt("MaxStage", 0);
            string maxStageText = string.Format("{0}/{1}", maxStage, skinData.UnlockConditions);
            m_skinTask.text = maxStageText;
            if (maxStage >= skinData.UnlockConditions)
            {
                m_taskMark.SetActive(true);
                m_skinTask.color = Color.green;
            }
        }
        else if (unlockType == "UnlimitScore")
        {
            int endlessScore = PlayerPrefs.GetInt("HightestScoreEndless", 0);
            string endlessScoreText = string.Format("{0}/{1}", endlessScore, skinData.UnlockConditions);
            m_skinTask.text = endlessScoreText;
            if (endlessScore >= skinData.UnlockConditions)
            {
                m_taskMark.SetActive(true);
                m_skinTask.color = Color.green;
            }
        }
        else if (unlockType == "StarNumber")
        {
            int starCount = PlayerPrefs.GetInt("GetSatrCount", 0);
            string starCountText = string.Format("{0}/{1}", starCount, skinData.UnlockConditions);
            m_skinTask.text = starCountText;
            if (starCount >= skinData.UnlockConditions)
            {
                m_taskMark.SetActive(true);
                m_skinTask.color = Color.green;
            }
        }
        else if (unlockType == "Diamond")
        {
            // Diamond skins show no counter, only one of two fixed texts, switching to green once
            // UnlockStatus{ID} is "open"; the "false" fallback differs from the "close" fallback
            // used elsewhere, but only "open" is tested.
            m_skinTask.text = "未拥有";
            m_skinTask.color = Color.black;
            string unlockStatusKey = string.Format("UnlockStatus{0}", skinID);
            string unlockStatus = PlayerPrefs.GetString(unlockStatusKey, "false");
            if (unlockStatus == "open")
            {
                m_skinTask.text = "已拥有";
                m_skinTask.color = Color.green;  
            }
        }
        
        // 默认皮肤特殊处理
        if(skinID == 0)
        {
            // Skin 0 counts as owned whatever its record says, overriding the progress set above,
            // and never shows the task mark.
            m_skinTask.color = Color.green;
            m_skinTask.text = "已拥有";
            m_taskMark.SetActive(false);

            // 显示按钮
            int nowSkinID = PlayerPrefs.GetInt("CurSkinID", 0);
            // The equipped skin offers no buttons; otherwise only Use is shown.
            if (nowSkinID == skinID)
            {
                m_useBtn.gameObject.SetActive(false);
                m_buyBtn.gameObject.SetActive(false);
                m_playBtn.gameObject.SetActive(false);
            }
            else
            {
                m_useBtn.gameObject.SetActive(true);
                m_buyBtn.gameObject.SetActive(false);
                m_playBtn.gameObject.SetActive(false);
            }

        }
        // 非默认皮肤
        else
        {
            //解锁界面右侧状态初始化
            string unlockStatusKey = string.Format("UnlockStatus{0}", skinID);
            string unlockStatus = PlayerPrefs.GetString(unlockStatusKey, "close");
            

            // An opened skin follows the same button rule as skin 0. A locked skin offers Buy only
            // when its type is Diamond and the play button for every other unlock type.
            if (unlockStatus == "open")
            {
                //获取当前皮肤ID
                int curSkinID = PlayerPrefs.GetInt("CurSkinID", 0);
                // 当前皮肤为自己，购买 安装和跳转按钮均不显示
                if (curSkinID == skinID)
                {
                    m_useBtn.gameObject.SetActive(false);
                    m_buyBtn.gameObject.SetActive(false);
                    m_playBtn.gameObject.SetActive(false);
                }
                else
                {
                    m_useBtn.gameObject.SetActive(true);
                    m_buyBtn.gameObject.SetActive(false);
                    m_playBtn.gameObject.SetActive(false);
                }

            }
            // 金币解锁皮肤
            else if (skinData.UnlockType == "Diamond")
            {
                
                m_useBtn.gameObject.SetActive(false);
                m_buyBtn.gameObject.SetActive(true);
                m_playBtn.gameObject.SetActive(false);
                // The price text is read from the record at index skinID.
                m_buyBtn.transform.Find("sprite/price").GetComponent<Text>().text = string.Empty + GameData.Instance.m_dataSD[skinID].Price;
            }
            // 其他类型解锁皮肤
            else
            {
                
                m_useBtn.gameObject.SetActive(false);
                m_buyBtn.gameObject.SetActive(false);
                m_playBtn.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnCloseBtnClick()
    {
        // Deactivating first triggers OnDisable, removing the listeners; the preview is destroyed
        // now, so the next OnEnable normally finds the parent empty.
        this.gameObject.SetActive(false);
        Destroy(m_skinImgParent.GetChild(0).gameObject);
        m_skinTask.color = Color.black;
        m_taskMark.SetActive(false);
        
    }
    /// <summary>
    /// 点击购买按钮
    /// </summary>
    private void OnBuyBtnClick()
    {
        
        // GameData's record at index skinID is taken as this skin's record, so array position must
        // equal skin ID.
        int diaNum = GameData.Instance.m_dataSD[skinID].Price;
        //得到已有的金币
        int gold = GoldManager.Instance.GetGold();

        // Equal gold is enough, e.g. 100 gold buys a 100-price skin and leaves 0; otherwise only
        // m_popLayer is shown, and nothing is spent or saved.
        if (gold >= diaNum)
        {
            //减少金币数量
            GoldManager.Instance.DecreaseGold(diaNum);
            //更新解锁状态
            string unlockStatusKey = string.Format("UnlockStatus{0}", skinID);
            PlayerPrefs.SetString(unlockStatusKey, "open");
            // 新物品设置新手标记
            string newStatusKey = string.Format("NewItem{0}", skinID);
            // The "true" flag makes the tile's New mark visible in SkinImgManger until Use clears
            // it.
            PlayerPrefs.SetString(newStatusKey, "true");
            // 购买完成以后更新显示按钮
            m_useBtn.gameObject.SetActive(true);
            m_buyBtn.gameObject.SetActive(false);
        }
        else
        {
            m_popLayer.SetActive(true);
        }

    }
    /// <summary>
    /// 点击使用按钮
    /// </summary>
    private void OnUseBtnClick()
    {
        //当前皮肤ID设置
        PlayerPrefs.SetInt("CurSkinID", skinID);
        //设置皮肤
        GameData.Instance.InitSkin();
        // 不再是新物品
        string newStatusKey = string.Format("NewItem{0}", skinID);
        // Clearing the flag hides the tile's New mark.
        PlayerPrefs.SetString(newStatusKey, "false");
        // 设置按钮状态
        m_useBtn.gameObject.SetActive(false);
        // LoadScene takes effect on the next frame, so the button change above only shows until
        // the reload.
        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// 点击跳到关卡界面按钮
    /// </summary>
    private void OnPlayBtnClick()
    {
        
        // Hiding the unlock layer through SkinManger also triggers OnDisable here; the preview
        // clone stays under m_skinImgParent until the next OnEnable destroys it.
        SkinManger.Instance.OnCloseBtnClick();
        SkinManger.Instance.SetUnlockLayerActive(false);
    }


}
