/*
 * Controls endless mode as a singleton. On Start it calls GameData.InitSkin. ReviveGame settles
 * the revive screen: it either resumes play, or calls SaveMaxStage and loads MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 无限模式的游戏控制
/// </summary>
public class EndlessGameCtrl : MonoBehaviour
{
    private static EndlessGameCtrl _instance;
    public int m_reviveCount;

    public static EndlessGameCtrl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EndlessGameCtrl>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Awake always overwrites the field, so the most recently woken instance wins; the getter's
    /// search covers calls made before any Awake.
    /// </summary>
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
    /// 复活结果：复活则继续游戏，否则保存最高进程并回到主界面
    /// </summary>
    public void ReviveGame(int alpha, bool isRevive)
    {
        GameData.Instance.SetLayerShowOrHide(EndlessReviveLayer.Instance.GetComponent<CanvasGroup>(), alpha, false);
        if (isRevive)
        {
            GameData.Instance.m_isGameOver = false;
        }
        else
        {
            GameData.Instance.m_isGameOver = true;
            GameData.Instance.m_isShowStartLayer = true;
            GameData.Instance.SaveMaxStage();
            SceneManager.LoadScene("MainScene");
        }
    }
}
