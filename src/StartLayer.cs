/*
 * Drives the title menu. Start wires up buttons found by GameObject name, resets per-run
 * PlayerPrefs counters, shows the saved best score and restores mute states. It closes the layer
 * at once if GameData says it should be hidden. The two start buttons set a game mode in GameData:
 * level mode stays in this scene and swaps the UI, while endless mode loads a separate scene.
 * Music and sound toggles drive AudioManger and save their state, and Escape is handled per
 * platform only while the layer is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class StartLayer : MonoBehaviour {

    public static StartLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StartLayer>();
            }
            return _instance;
        }
    }
    private static StartLayer _instance;

    private Button m_startBtnLevel;
    private Button m_startBtnEndless;
    private Button m_settingBtn;
    private Button m_skinBtn;
    private Button m_musicBtn;
    private Button m_soundBtn;

    [SerializeField]
    public float m_rotateTime = 0.2f;

    public Image m_scoreImg;
    private Text m_scoreTxt;

    private bool m_isSetBgopen = false;
    private GameObject m_setBg;

    private Image m_soundImage;
    private Image m_musicImage;
    private bool m_isOpenSound = true;
    private bool m_isOpenMusic = true;

    private CanvasGroup m_canvasGroup;

    void Awake() {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
        m_canvasGroup = GetComponent<CanvasGroup>();

        // Each lookup is by exact object name and must find an active object, or GetComponent on
        // the null result throws and the buttons after it stay unwired.
        m_startBtnLevel = GameObject.Find("StartBtnLevel").GetComponent<Button>();
        m_startBtnLevel.onClick.AddListener(OnStartBtnLevelClick);

        m_startBtnEndless = GameObject.Find("StartBtnEndless").GetComponent<Button>();
        m_startBtnEndless.onClick.AddListener(OnStartBtnEndlessClick);

        m_settingBtn = GameObject.Find("SettingBtn").GetComponent<Button>();
        m_settingBtn.onClick.AddListener(OnSettingBtnClick);

        m_skinBtn = GameObject.Find("SkinBtn").GetComponent<Button>();
        m_skinBtn.onClick.AddListener(OnSkinBtnClick);

        m_musicBtn = GameObject.Find("musicBtn").GetComponent<Button>();
        m_musicBtn.onClick.AddListener(OnMusicBtnClick);

        m_soundBtn = GameObject.Find("soundBtn").GetComponent<Button>();
        m_soundBtn.onClick.AddListener(OnSoundBtnClick);

        // Cleared on every menu start so each run begins with no current score and no revives
        // used.
        PlayerPrefs.SetInt("CurSorce",0);
        PlayerPrefs.SetInt("ReviveCount", 0);
        m_scoreTxt = GameObject.Find("Score").GetComponent<Text>();
        m_scoreTxt.text = "" +  PlayerPrefs.GetInt("HightestScore", 0);
        m_setBg = GameObject.Find("setBg");

        m_soundImage = m_soundBtn.GetComponent<Image>();
        m_musicImage = m_musicBtn.GetComponent<Image>();

        // Runs after all lookups, so a hidden start layer still has the images that
        // InitMusicAndSoundBtnStatus needs.
        if (!GameData.Instance.m_isShowStartLayer)
        {
            CloseStartLayer();
        }
        InitMusicAndSoundBtnStatus();
    }

    void Update()
    {
        if (GameData.Instance.m_isShowStartLayer)
        {
            getKeyboardEsc();
        }
    }

    void OnStartBtnLevelClick()
    {
        GameData.Instance.m_gameMode = GameData.GameMode.LevelMode;
        CloseStartLayer();
        // Once this flag is false, Update stops handling Escape from the next frame on.
        GameData.Instance.m_isShowStartLayer = false;
        GameData.Instance.m_isGameOver = false;
        DiamondLayer.Instance.DisplayDiamondLayer(false);
        GameControll.Instance.setSliderShow(true);
        UnityCallJava.Instance.TJCustomEvent("zltq_tap_home", "level");
        AudioManger.Instance.LoopPlayBGM("bgmLevel", 0.5f);
    }

    void OnStartBtnEndlessClick() {
        GameData.Instance.m_gameMode = GameData.GameMode.EndlessMode;
        PlayerPrefs.SetInt("ReviveCount", 0);
        PlayerPrefs.SetInt("CurSorce", 0);
        UnityCallJava.Instance.TJCustomEvent("zltq_tap_home", "unlimited");
        GameData.Instance.m_isShowStartLayer = false;
        GameData.Instance.m_isGameOver = false;

        // BGM is started after the load call; AudioManger keeps itself across scene loads, so the
        // music carries into the endless scene.
        SceneManager.LoadScene("EndlessScene");
        AudioManger.Instance.LoopPlayBGM("bgmEndless", 0.5f);
    }

    void OnSettingBtnClick() {
        RectTransform settingBtnRect = m_settingBtn.GetComponent<RectTransform>();
        RectTransform setBgRect = m_setBg.GetComponent<RectTransform>();

        // Opening rotates the button to 180 degrees and scales the panel's X from 0 to 1 over
        // m_rotateTime, and closing reverses both. The flag flips at once, not when the tweens
        // end.
        if (m_isSetBgopen)
        {
            settingBtnRect.DORotate(new Vector3(0, 0, 0), m_rotateTime);
            setBgRect.DOScaleX(0, m_rotateTime);

            m_isSetBgopen = false;
        }
        else
        {
            setBgRect.DOScaleX(1, m_rotateTime);
            settingBtnRect.DORotate(new Vector3(0, 0, 180), m_rotateTime);

            m_isSetBgopen = true;
        }
    }

    public void CloseStartLayer()
    {
        GameData.Instance.SetLayerShowOrHide(m_canvasGroup, 0, false);

        IconPush.Instance.SetIcons(false);
        Debug.Log("StartLayer："+ "Closed IconPush.");
    }

    void OnSkinBtnClick() {
        SkinManger.Instance.ShowLayer();
    }

    void OnMusicBtnClick() {
        if (m_isOpenMusic)
        {
            AudioManger.Instance.SetMusicMute(true);
            m_isOpenMusic = false;
            m_musicImage.sprite = Resources.Load("UI/Setting/musicBtnP", typeof(Sprite)) as Sprite;

            // The saved flag is inverted relative to the field: 1 means muted and 0 means playing,
            // and InitMusicAndSoundBtnStatus reads it back that way.
            PlayerPrefs.SetInt("MusicStatus",1);
        }
        else {
            AudioManger.Instance.SetMusicMute(false);
            m_isOpenMusic = true;
            m_musicImage.sprite = Resources.Load("UI/Setting/musicBtnN", typeof(Sprite)) as Sprite;

            PlayerPrefs.SetInt("MusicStatus",0);
        }
    }

    void OnSoundBtnClick() {
        if (m_isOpenSound)
        {
            AudioManger.Instance.SetAudioMute(true);
            m_isOpenSound = false;
            m_soundImage.sprite = Resources.Load("UI/Setting/soundBtnP", typeof(Sprite)) as Sprite;

            PlayerPrefs.SetInt("SoundStatus", 1);
        }
        else {
            AudioManger.Instance.SetAudioMute(false);
            m_isOpenSound = true;
            m_soundImage.sprite = Resources.Load("UI/Setting/soundBtnN", typeof(Sprite)) as Sprite;

            PlayerPrefs.SetInt("SoundStatus", 0);
        }
    }

    void getKeyboardEsc() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Windows shows the in-game exit dialog. On Android the native exit is used when
            // supported, and otherwise the dialog is shown along with an ad. Other platforms
            // ignore Escape.
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                ExitLayer.Instance.SetLayerShowOrHide(1, true);
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                bool is_support_exit = UnityCallJava.Instance.isSupportExit();
                if (is_support_exit)
                {
                    UnityCallJava.Instance.openExitGame();
                }
                else
                {
                    ExitLayer.Instance.SetLayerShowOrHide(1, true);
                    UnityCallJava.Instance.openAd("exit_game");
                }
            }
        }
    }

    void InitMusicAndSoundBtnStatus() {
        // A missing key reads as 0, so on first launch both music and sound start unmuted.
        int musicStatus = PlayerPrefs.GetInt("MusicStatus",0);
        if (musicStatus == 1)
        {
            AudioManger.Instance.SetMusicMute(true);
            m_isOpenMusic = false;
            m_musicImage.sprite = Resources.Load("UI/Setting/musicBtnP", typeof(Sprite)) as Sprite;
        }
        else {
            AudioManger.Instance.SetMusicMute(false);
            m_isOpenMusic = true;
            m_musicImage.sprite = Resources.Load("UI/Setting/musicBtnN", typeof(Sprite)) as Sprite;
        }

        int soundStatus = PlayerPrefs.GetInt("SoundStatus", 0);
        if (soundStatus == 1)
        {
            AudioManger.Instance.SetAudioMute(true);
            m_isOpenSound = false;
            m_soundImage.sprite = Resources.Load("UI/Setting/soundBtnP", typeof(Sprite)) as Sprite;
        }
        else {
            AudioManger.Instance.SetAudioMute(false);
            m_isOpenSound = true;
            m_soundImage.sprite = Resources.Load("UI/Setting/soundBtnN", typeof(Sprite)) as Sprite;
        }
    }
}
