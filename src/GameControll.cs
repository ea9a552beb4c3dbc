/*
 * Controls level mode as a singleton. Start calls GameData.InitSkin, and setSliderShow switches
 * the progress bar object that Scenes assigns. ReviveGame hides the revive layer, then either
 * resumes play or ends the run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 通关模式的游戏控制
/// </summary>
public class GameControll : MonoBehaviour
{
    private static GameControll _instance;
    public int m_reviveCount;
    // 关卡进度条
    public GameObject m_slider;

    public static GameControll Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameControll>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // 按当前皮肤生成小球
        GameData.Instance.InitSkin();
    }

    /// <summary>
    /// 显示或隐藏关卡进度条
    /// </summary>
    public void setSliderShow(bool isShow)
    {
        // m_slider must be assigned before this is called; Scenes sets it when building MainScene.
        m_slider.SetActive(isShow);
    }

    /// <summary>
    /// 复活结果：复活则继续游戏，否则游戏结束并回到主界面
    /// </summary>
    public void ReviveGame(int alpha, bool isRevive)
    {
        GameData.Instance.SetLayerShowOrHide(ReviveLayer.Instance.GetComponent<CanvasGroup>(), alpha, false);
        if (isRevive)
        {
            GameData.Instance.m_isGameOver = false;
        }
        else
        {
            // Unlike EndlessGameCtrl.ReviveGame, giving up here calls no SaveMaxStage before
            // loading MainScene.
            GameData.Instance.m_isGameOver = true;
            GameData.Instance.m_isShowStartLayer = true;
            SceneManager.LoadScene("MainScene");
        }
    }
}
