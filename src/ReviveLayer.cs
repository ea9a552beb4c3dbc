/*
 * Level mode's revive screen, reached through Instance. It asks the Java side to open the revive
 * ad, and its pass button ends the run through GameControll.ReviveGame(0, false), which also hides
 * this layer.
 */
using UnityEngine;

/// <summary>
/// 通关模式的复活界面
/// </summary>
public class ReviveLayer : MonoBehaviour
{
    private static ReviveLayer _instance;

    public static ReviveLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ReviveLayer>();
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
        UnityCallJava.Instance.openAd("level_fail_mfzs");
    }

    /// <summary>
    /// 放弃复活
    /// </summary>
    public void OnPassBtnClick()
    {
        GameControll.Instance.ReviveGame(0, false);
    }
}
