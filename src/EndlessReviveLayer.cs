/*
 * Endless mode's revive screen, reached through Instance. It asks the Java side to open the revive
 * ad, and its pass button ends the run through EndlessGameCtrl.ReviveGame(0, false).
 */
using UnityEngine;

/// <summary>
/// 无限模式的复活界面
/// </summary>
public class EndlessReviveLayer : MonoBehaviour
{
    private static EndlessReviveLayer _instance;

    public static EndlessReviveLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EndlessReviveLayer>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 复活广告准备好了，播放广告
    /// </summary>
    public void CheckReviveResult()
    {
        // This is the same ad key the level-mode ReviveLayer uses.
        UnityCallJava.Instance.openAd("level_fail_mfzs");
    }

    /// <summary>
    /// 放弃复活
    /// </summary>
    public void OnPassBtnClick()
    {
        EndlessGameCtrl.Instance.ReviveGame(0, false);
    }
}
