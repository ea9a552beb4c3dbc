/*
 * Keeps one persistent game-data object that loads the level, item, endless and skin tables from
 * XML resources in Awake, exposes them as arrays along with tuning values for bouncing and
 * dragging, and tracks progress in PlayerPrefs. The first instance to wake marks itself as
 * existing, survives scene loads and reads the tables, and any later instance destroys itself.
 * Once the skin table is read, Update checks each skin's unlock rule every frame against the
 * counters written by AddGameCount, AddGetStarCount and SaveMaxStage, and stores unlock and
 * new-item flags under per-index keys that SkinTips reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Static, so it stays true across scene loads and makes every later copy's Awake take the
    /// destroy branch.
    /// </summary>
    private static bool isExist; //保证Instance的唯一性
    private static GameData _instance;
    private List<XmlReader.LevelData> m_listLD;
    public XmlReader.LevelData[] m_dataLD;
    private List<XmlReader.ItemData> m_listID;
    public XmlReader.ItemData[] m_dataID;
    private List<XmlReader.EndlessData> m_listED;
    public XmlReader.EndlessData[] m_dataED;
    private List<XmlReader.SkinData> m_listSD;
    public XmlReader.SkinData[] m_dataSD;
    public Sprite[] m_bgs;
    [SerializeField] public GameObject[] m_safePrefabs;
    [SerializeField] public Color[] m_colorsDanger;
    [SerializeField] public Color[] m_colorsCylinder;
    [SerializeField] public Color[] m_colorsSector;
    public PhysicMaterial m_ball;
    public enum GameMode { EndlessMode, LevelMode }; //游戏模式
    [HideInInspector] public GameMode m_gameMode = GameMode.LevelMode;
    public bool m_isShowStartLayer = true;
    public bool m_isGameOver = true;
    [SerializeField] public float m_bounceForce = 800f; //弹跳力度
    [SerializeField] public float m_bounceRadius = 500f; //弹跳范围
    [SerializeField] public float m_breakPointY = -0.2f; //球和安全环碰撞特效位置的Y值
    [SerializeField] public float m_rateMouse = 10f; //鼠标拖拽摇杆比率
    [SerializeField] public float m_rateTouch = 280f; //触摸拖拽摇杆比率
    [HideInInspector] public int m_maxStage; //无限模式的最高进程
    private bool m_isSkinDataReady;
    public GameObject[] m_skins; //皮肤数组

    /// <summary>
    /// Returns the copy set in Awake; scripts that read it before that Awake has run get the scene's
    /// copy, whose tables are loaded in its Awake.
    /// </summary>
    public static GameData Instance //游戏数据单例
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameData>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (!isExist)
        {
            DontDestroyOnLoad(gameObject);
            isExist = true; //确保只有一个game manager
            _instance = this;
            InitGameData();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Touch drag ratio by screen width: 480 gives 320, 720 keeps 280, and 1440 gives 200.
    /// </summary>
    void Start()
    {
        //根据宽度调整拖拽的比率
        if (Screen.width <= 480)
        {
            m_rateTouch = 320;
        }
        else if (Screen.width > 1080)
        {
            m_rateTouch = 200;
        }
    }

    void Update()
    {
        // The flag is set only at the end of ReadGameData, so m_dataSD is filled before the first
        // check runs.
        if (m_isSkinDataReady)
        {
            SkinDataListen();
        }
    }

    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    private void InitGameData()
    {
        m_listLD = new List<XmlReader.LevelData>();
        m_listID = new List<XmlReader.ItemData>();
        m_listED = new List<XmlReader.EndlessData>();
        m_listSD = new List<XmlReader.SkinData>();
        ReadGameData();
    }

    /// <summary>
    /// 读取游戏内容
    /// </summary>
    private void ReadGameData()
    {
        //读取通关模式数据
        m_listLD = XmlReader.ReadLevelData("DataXML/LevelData");
        m_dataLD = m_listLD.ToArray();
        //读取道具数据
        m_listID = XmlReader.ReadItemData("DataXML/ItemData");
        m_dataID = m_listID.ToArray();
        //读取无限模式数据
        m_listED = XmlReader.ReadEndlessData("DataXML/EndlessData");
        m_dataED = m_listED.ToArray();
        //读取皮肤数据
        m_listSD = XmlReader.ReadSkinData("DataXML/SkinData");
        m_dataSD = m_listSD.ToArray();
        m_isSkinDataReady = true;
    }

    /// <summary>
    /// 设置层级的显示和隐藏
    /// </summary>
    /// <param name="CG"></param>
    public void SetLayerShowOrHide(CanvasGroup CG, int alpha, bool isShow)
    {
        // The alpha is an int, so the group can only be fully transparent (0) or fully opaque (1).
        CG.alpha = alpha;
        CG.interactable = isShow;
        CG.blocksRaycasts = isShow;
    }

    /// <summary>
    /// 当进行游戏的时候，累计游戏次数
    /// </summary>
    public void AddGameCount(int num)
    {
        PlayerPrefs.SetInt("GameCount", PlayerPrefs.GetInt("GameCount", 0) + num);
    }

    /// <summary>
    /// 当获得星星的时候，累计获得星星的个数
    /// </summary>
    public void AddGetStarCount(int num)
    {
        // The key must match the one read for the StarNumber unlock type in SkinDataListen.
        PlayerPrefs.SetInt("GetSatrCount", PlayerPrefs.GetInt("GetSatrCount", 0) + num);
    }

    /// <summary>
    /// 保存无限模式的最大关卡
    /// </summary>
    public void SaveMaxStage()
    {
        // Only raises the stored best, and the run value is cleared either way: with 12 stored and
        // m_maxStage 9, 12 is kept and m_maxStage becomes 0.
        int maxStage = PlayerPrefs.GetInt("MaxStage", 0);
        if (m_maxStage > maxStage)
        {
            PlayerPrefs.SetInt("MaxStage", m_maxStage);
        }
        m_maxStage = 0;//重置，即是这次的环数
    }

    /// <summary>
    /// 进行皮肤数据的检测
    /// </summary>
    void SkinDataListen()
    {
        // Starts at 1, so skin entry 0 never has its unlock rule checked, and each index i owns
        // its own set of PlayerPrefs keys.
        for (int i = 1; i < m_dataSD.Length; i++)
        {
            XmlReader.SkinData skinData = m_dataSD[i];//元数据（从XML文件中读取）
            int curValue = 0;

            switch (skinData.UnlockType)
            {
                case "PassLevel":
                    // A stored level of 5 counts as 4 levels passed.
                    curValue = PlayerPrefs.GetInt("GameLevel", 1) - 1;//游戏关卡 –1
                    break;
                case "GameNumber":
                    curValue = PlayerPrefs.GetInt("GameCount", 0);//游戏次数
                    break;
                case "MaxStage":
                    curValue = PlayerPrefs.GetInt("MaxStage", 0);//无限模式下的最高关卡
                    break;
                case "UnlimitScore":
                    curValue = PlayerPrefs.GetInt("HightestScoreEndless", 0);//无限模式的最高分数
                    break;
                case "StarNumber":
                    curValue = PlayerPrefs.GetInt("GetSatrCount", 0);//获得星星的个数
                    break;
                default:
                    // An unknown unlock type skips this skin and writes none of its keys.
                    continue;
            }

            string taskFinish = string.Format("TaskFinish{0}", i);
            string unlockStatus = string.Format("UnlockStatus{0}", i);
            string newItem = string.Format("NewItem{0}", i);
            string isSetNewItem = string.Format("IsSetNewItem{0}", i);

            // For example, with UnlockConditions 10 and a GameCount of 12, the skin is unlocked;
            // these writes repeat every frame while the condition holds.
            if (curValue >= skinData.UnlockConditions) //如果数据已经到达了设置的参数
            {
                PlayerPrefs.SetString(taskFinish, "true");//某项任务完成
                PlayerPrefs.SetString(unlockStatus, "open");//某个皮肤解锁

                // IsSetNewItem makes the new flag a one-time write, so later frames do not set
                // NewItem{i} again after it has changed.
                string isNew = PlayerPrefs.GetString(isSetNewItem, "false");//获取是否设置了newItem
                if (isNew == "false")
                {
                    PlayerPrefs.SetString(newItem, "true");//设置哪项Item为NEW！
                    PlayerPrefs.SetString(isSetNewItem, "true");
                }
            }
        }
    }
    /// <summary>
    /// 根据皮肤的ID实例化
    /// </summary>
    public void InitSkin()
    {
        // A saved ID is used directly as an index into m_skins, and 0 is used when no ID is saved.
        int id = PlayerPrefs.GetInt("CurSkinID",0);
        Instantiate(m_skins[id]);
    }
}
