/*
 * Builds and shows the skin collection screen. Start hides it, wires three category toggles and
 * the close button, then sorts GameData's skin records by SkinType into level, achievement and
 * other lists. One tile prefab per record is instantiated into each category's scroll content. The
 * toggles swap which content the single ScrollRect scrolls, and ShowLayer reveals the screen with
 * every content scrolled back. m_curSkin and m_curSkinID carry the last clicked tile over to the
 * unlock layer it opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkinManger : MonoBehaviour
{
    // 单例
    private static SkinManger _instance;
    // 皮肤显示隐藏
    private CanvasGroup m_canvasGroup;
    // 左侧ScrollView的Content
    public RectTransform m_levelContent;
    // 中间ScrollView的Content
    public RectTransform m_achievementContent;
    //右侧ScrollView的Content
    public RectTransform m_otherContent;
    // 获得皮肤条件类型按钮
    private Toggle m_passLevelToggle;
    private Toggle m_achievementToggle;
    private Toggle m_otherToggle;
    // 获取皮肤条件类型ScrollView
    private ScrollRect m_scrollView;
    // 关闭按钮
    public Button m_closeBtn;
    // 皮肤数据
    private List<XmlReader.SkinData> m_levelSkinData;
    private List<XmlReader.SkinData> m_achievementSkinData;
    private List<XmlReader.SkinData> m_otherSkinData;

    // 皮肤图片prdfab
    public GameObject m_skinImg;
    // 解锁界面
    public GameObject m_unlockLayer;


    // 当前皮肤ID
    [HideInInspector]
    public int m_curSkinID;
    /// <summary>
    /// Set by the tile click; UnlockLayer clones this object as its left-hand preview each time it
    /// is enabled.
    /// </summary>
    [HideInInspector]
    public GameObject m_curSkin;


    public static SkinManger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkinManger>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        // 组件初始化
        m_canvasGroup = GetComponent<CanvasGroup>();

        // Starts hidden with the same 0/false call that OnCloseBtnClick makes, so the screen
        // appears only through ShowLayer.
        GameData.Instance.SetLayerShowOrHide(m_canvasGroup, 0, false);
        // 类型按钮初始化
        m_passLevelToggle = GameObject.Find("passLevelToggle").GetComponent<Toggle>();
        // onValueChanged fires when a toggle turns on and when it turns off; each handler acts
        // only when isOn is true, so the toggle being switched on does the category change.
        m_passLevelToggle.onValueChanged.AddListener(OnPassLevelToggleClick);
        m_achievementToggle = GameObject.Find("achievementToggle").GetComponent<Toggle>();
        m_achievementToggle.onValueChanged.AddListener(OnAchievementToggleClick);
        m_otherToggle = GameObject.Find("otherToggle").GetComponent<Toggle>();
        m_otherToggle.onValueChanged.AddListener(OnOtherToggleClick);
        // 取得ScrollView
        m_scrollView = GameObject.Find("SkinScrollView").GetComponent<ScrollRect>();
        // 关闭按钮
        m_closeBtn.onClick.AddListener(OnCloseBtnClick);

        //初始化皮肤数据
        SkinDataInit();

        
    }

    /// <summary>
    /// 皮肤数据初始化
    /// </summary>
    private void SkinDataInit()
    {
        // 获取数据
        m_levelSkinData = new List<XmlReader.SkinData>();
        m_achievementSkinData = new List<XmlReader.SkinData>();
        m_otherSkinData = new List<XmlReader.SkinData>();
        // Records whose SkinType matches none of the three exact, case-sensitive strings are
        // skipped and get no tile.
        int length = GameData.Instance.m_dataSD.Length;
        for (int i = 0; i < length; i++)
        {
            if (GameData.Instance.m_dataSD[i].SkinType == "Level")
            {
                m_levelSkinData.Add(GameData.Instance.m_dataSD[i]);
            }
            else if (GameData.Instance.m_dataSD[i].SkinType == "Achievement")
            {
                m_achievementSkinData.Add(GameData.Instance.m_dataSD[i]);
            }
            else if (GameData.Instance.m_dataSD[i].SkinType == "Other")
            {
                m_otherSkinData.Add(GameData.Instance.m_dataSD[i]);
            }
        }
        // 皮肤内容初始化
        ReadSkinDataContent();
    }

    /// <summary>
    /// 读取皮肤数据的内容
    /// </summary>
    private void ReadSkinDataContent()
    {
        // 达到多少关卡
        if (m_levelSkinData.Count > 0)
        {
            InstantiateSkinImg(m_levelSkinData, m_levelContent);
        }
        // 游戏成就
        if (m_achievementSkinData.Count > 0)
        {
            InstantiateSkinImg(m_achievementSkinData, m_achievementContent);
        }
        // 其他皮肤
        if (m_otherSkinData.Count > 0)
        {
            InstantiateSkinImg(m_otherSkinData, m_otherContent);
        }

    }

    /// <summary>
    /// 实例化皮肤图片
    /// </summary>
    /// <param name="skinData"> 皮肤内容数据</param>
    /// <param name="rectTransform">在哪个ScrollView中实例化物体</param>
    private void InstantiateSkinImg(List<XmlReader.SkinData> skinData, RectTransform rectTransform)
    {
        foreach (XmlReader.SkinData item in skinData)
        {
            //实例化
            string objName = string.Format("skinImg{0}", item.SkinID);
            // Each clone is named skinImg{SkinID}, e.g. skinImg5; SkinImgManger parses the number
            // after the first seven characters back out of this name, so the prefix must stay
            // unchanged.
            GameObject tempObj = Object.Instantiate(m_skinImg, rectTransform);
            tempObj.name = objName;
            // 给实力化的物体加载图片
            string path = string.Format("UI/Skin/skin{0}", item.SkinID);

            Transform itemTrans = tempObj.transform.Find("item");
            // The sprite comes from Resources/UI/Skin/skin{SkinID}; if no such Sprite exists,
            // Resources.Load returns null and the image is left without a sprite.
            itemTrans.GetComponent<Image>().sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// 点击通过关卡类型Toggle组件
    /// </summary>
    /// <param name="isOn"></param>
    private void OnPassLevelToggleClick(bool isOn)
    {
        if (isOn)
        {
            m_levelContent.gameObject.SetActive(true);
            // Position (3, 0) scrolls the chosen list back to its start. Pointing the ScrollRect
            // at it and deactivating the other two contents leaves exactly one list visible and
            // scrollable.
            m_levelContent.anchoredPosition = new Vector2(3, 0);
            m_scrollView.content = m_levelContent;
            m_achievementContent.gameObject.SetActive(false);
            m_otherContent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击达成成就类型Toggle组件
    /// </summary>
    /// <param name="isOn"></param>
    private void OnAchievementToggleClick(bool isOn)
    {
        if (isOn)
        {
            m_achievementContent.gameObject.SetActive(true);
            m_achievementContent.anchoredPosition = new Vector2(3, 0);
            m_scrollView.content = m_achievementContent;
            m_levelContent.gameObject.SetActive(false);
            m_otherContent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击其他类型Toggle组件
    /// </summary>
    /// <param name="isOn"></param>
    private void OnOtherToggleClick(bool isOn)
    {
        if (isOn)
        {
            m_otherContent.gameObject.SetActive(true);
            m_otherContent.anchoredPosition = new Vector2(3, 0);
            m_scrollView.content = m_otherContent;
            m_levelContent.gameObject.SetActive(false);
            m_achievementContent.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// 从主场景打开CanvasGroup组件
    /// </summary>
    public void ShowLayer()
    {      
        // All three contents are reset to (3, 0), hidden ones included, so whichever list is
        // active shows from its start even if it was scrolled before closing.
        GameData.Instance.SetLayerShowOrHide(m_canvasGroup, 1, true);
        m_levelContent.anchoredPosition = new Vector2(3, 0);
        m_otherContent.anchoredPosition = new Vector2(3, 0);
        m_achievementContent.anchoredPosition = new Vector2(3, 0);
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        // Also called by the play buttons in PopLayer and UnlockLayer, together with
        // SetUnlockLayerActive(false), to leave the skin screen.
        GameData.Instance.SetLayerShowOrHide(m_canvasGroup, 0, false);      
    }

    /// <summary>
    /// 显示或者隐藏解锁界面
    /// </summary>
    /// <param name="isShow"></param>
    public void SetUnlockLayerActive(bool isShow)
    {
        // Activating the unlock layer runs its OnEnable, which rebuilds the panel from m_curSkin
        // and m_curSkinID.
        m_unlockLayer.SetActive(isShow);
    }
}
