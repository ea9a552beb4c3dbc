/*
 * Shows the red-dot marker each frame when any skin index from 1 up has its NewItem key set to
 * "true", and hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 皮肤小红点
/// </summary>
public class SkinTips : MonoBehaviour
{
    private int m_newItemCount;
    public GameObject m_mark;

    void Update()
    {
        m_newItemCount = GetNewItemCount();
        if (m_newItemCount > 0)
        {
            m_mark.SetActive(true);
        }
        else
        {
            m_mark.SetActive(false);
        }
    }

    private int GetNewItemCount() //获取NewItem的数量
    {
        int length = GameData.Instance.m_dataSD.Length;

        string newItem = string.Empty;
        string isNewItem = string.Empty;

        m_newItemCount = 0;
        // Starts at 1 to match the indexes that SkinDataListen writes, and counts only keys whose
        // stored value is exactly "true".
        for (int i = 1; i < length; i++)
        {
            newItem = string.Format("NewItem{0}", i);
            isNewItem = PlayerPrefs.GetString(newItem, "false");
            if (isNewItem == "true")
            {
                m_newItemCount++;
            }
        }
        return m_newItemCount;
    }
}
