/*
 * Runs an exit dialog shown through a CanvasGroup. Continue hides it through SetLayerShowOrHide,
 * Exit quits the application, and the static Instance lets other code reach the dialog to show it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitLayer : MonoBehaviour {
    private static ExitLayer _instance;
    private CanvasGroup m_canvasGroup;
    private Button m_continueBtn;
    private Button m_exitBtn;

    public static ExitLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ExitLayer>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
        m_canvasGroup = transform.GetComponent<CanvasGroup>();

        // Both buttons are found by name anywhere in the scene, so each name must be unique and
        // its object active when Start runs.
        m_continueBtn = GameObject.Find("btnContinue").GetComponent<Button>();
        m_continueBtn.onClick.AddListener(OnContinueBtnClick);
        m_exitBtn = GameObject.Find("btnExit").GetComponent<Button>();
        m_exitBtn.onClick.AddListener(OnExitBtnClick);
    }

    void OnContinueBtnClick () {

        SetLayerShowOrHide(0, false);
    }


    void OnExitBtnClick()
    {
        Application.Quit();
    }

    /// <summary>
    /// 设置ExitLayer的显示隐藏
    /// </summary>
    public void SetLayerShowOrHide(int alpha, bool isShow)
    {
        // interactable and blocksRaycasts follow isShow, so a hidden layer no longer catches
        // clicks meant for UI beneath it.
        m_canvasGroup.alpha = alpha;
        m_canvasGroup.interactable = isShow;
        m_canvasGroup.blocksRaycasts = isShow;
    }

}
