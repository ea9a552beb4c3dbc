/*
 * A singleton that shows or hides the promotion icons by setting its own object active or
 * inactive.
 */
using UnityEngine;

/// <summary>
/// 主界面的图标推广
/// </summary>
public class IconPush : MonoBehaviour
{
    private static IconPush _instance;

    public static IconPush Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IconPush>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 显示或隐藏图标
    /// </summary>
    public void SetIcons(bool isShow)
    {
        // Once inactive, the object is no longer returned by GameObject.Find, but Instance still
        // returns it from the cached field.
        gameObject.SetActive(isShow);
    }
}
