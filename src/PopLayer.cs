/*
 * Pop-up with three buttons. Close hides it; the play button closes the skin screen and its unlock
 * layer through SkinManger before hiding; the video button asks UnityCallJava to open an ad under
 * one placement name, then hides. Each time it is enabled it queries that ad's readiness, and
 * DisplayVideoBtn shows or hides the video button and repositions the play button to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopLayer : MonoBehaviour {
    private static PopLayer _instance;
    private Button m_closeBtn;//关闭按钮

    public Button m_playBtn; // 跳到广告界面按钮
    public Button m_videoBtn; // 播放视频按钮

    public static PopLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PopLayer>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        // This runs on every activation, so readiness is queried again each time the pop-up opens,
        // not once at start.
        UnityCallJava.Instance.isAdReady("home_mfzs");
    }
    // Use this for initialization
    void Start () {
        m_closeBtn = transform.Find("bg/closeBtn").GetComponent<Button>();
        m_closeBtn.onClick.AddListener(OnCloseBtnClick);
        m_playBtn.onClick.AddListener(OnPlayBtnClick);
        m_videoBtn.onClick.AddListener(OnVideoBtnClick);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击跳到广告界面按钮
    /// </summary>
    private void OnPlayBtnClick()
    {
        SkinManger.Instance.OnCloseBtnClick();
        SkinManger.Instance.SetUnlockLayerActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击播放视频按钮
    /// </summary>
    private void OnVideoBtnClick()
    {
        UnityCallJava.Instance.openAd("home_mfzs");

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 是否显示播放广告按钮
    /// </summary>
    /// <param name="display"></param>
    public void DisplayVideoBtn(bool display)
    {
        m_videoBtn.gameObject.SetActive(display);
        if(display)
        {
            // With the video button shown, the play button sits at x 12 beside it; when the video
            // button is hidden, the play button moves to x 135.
            m_playBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(12, 16);
        }
        else
        {
            m_playBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(135, 16);
        }
    }


}
