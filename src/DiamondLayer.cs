using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DiamondLayer : MonoBehaviour {

    private static DiamondLayer _instance;
    private Text m_goldText;
    private CanvasGroup m_canvasGroup;
    private RectTransform m_diaSprite;
    private Sequence m_seq;

    public static DiamondLayer Instance
    {
        get
        {
            // Before Awake has run, the scene's layer is looked up; the instance is the one set in
            // Awake.
            if(_instance == null)
            {
                _instance = FindObjectOfType<DiamondLayer>();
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
        // The child paths must match the prefab hierarchy, or Find returns null and the call after
        // it throws.
        m_goldText = transform.Find("diaImage/diaNum").GetComponent<Text>();
        m_goldText.text = GoldManager.Instance.GetGold().ToString();
        m_canvasGroup = transform.GetComponent<CanvasGroup>();
        m_diaSprite = transform.Find("DiaSprite").GetComponent<RectTransform>();
       
    }
	
	// Update is called once per frame
	void Update () {
        // The counter is refreshed every frame, so gold changes made elsewhere show up without any
        // notification.
        m_goldText.text = GoldManager.Instance.GetGold().ToString();
	}

    /// <summary>
    /// 显示或隐藏DiamondLayer
    /// </summary>
    /// <param name="display"></param>
    public void DisplayDiamondLayer(bool display)
    {
        if(display)
        {
            // The group is fetched lazily because this can be called before Start has cached it.
            if(m_canvasGroup == null)
            {
                m_canvasGroup = transform.GetComponent<CanvasGroup>();
            }
            m_canvasGroup.alpha = 1;          
        }
        else
        {
            if (m_canvasGroup == null)
            {
                m_canvasGroup = transform.GetComponent<CanvasGroup>();
            }
            m_canvasGroup.alpha = 0;
        }
        
    }
    // 播放动画
    public void PlayAnimation()
    {
        DisplayDiamondLayer(true);
        CreateAnimation();
    }
    /// <summary>
    ///  创建动画
    /// </summary>
    private void CreateAnimation()
    {
        // A new sequence is built on every call and SetAutoKill(false) keeps it alive after
        // finishing, so the one before is killed first.
        if (m_seq != null)
        {
            m_seq.Kill();
        }
        m_seq = DOTween.Sequence();
        m_seq.Append(m_diaSprite.DOScale(1f, 0.5f)).
            Append(m_diaSprite.DOScale(0, 0.5f)).AppendCallback
            (() => {
                // The layer hides itself only after the scale-up and scale-down, about 1 second in
                // total.
                DisplayDiamondLayer(false);
            }
            );
        m_seq.SetAutoKill(false);
        m_seq.Play();
    }
}
