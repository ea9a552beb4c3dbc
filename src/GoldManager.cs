/*
 * Keeps the player's gold in PlayerPrefs under the key "Gold", treating a missing key as 50. Every
 * call reads or writes PlayerPrefs directly, so the stored value, not the m_gold field, is what
 * counts.
 */
using UnityEngine;

public class GoldManager : MonoBehaviour {
    public static GoldManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GoldManager>();
            }
            return _instance;
        }
    }
    private static GoldManager _instance;
    void Awake()
    {
        // Each Awake overwrites the reference, so with several copies Instance returns the last
        // one awakened.
        _instance = this;
    }

    private int m_gold;

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// 获取金币数量
    /// </summary>
    /// <returns></returns>
    public int GetGold() {
        m_gold = PlayerPrefs.GetInt("Gold", 50);
        return m_gold;
    }

    /// <summary>
    /// 设置金币数量
    /// </summary>
    /// <param name="num"></param>
    public void SetGold(int num) {
        PlayerPrefs.SetInt("Gold", num);
    }

    /// <summary>
    /// 增加金币数量
    /// </summary>
    /// <param name="num"></param>
    public void AddGold(int num) {
        // With no saved value, AddGold(10) stores 60, because the default 50 is used as the base.
        num = num + PlayerPrefs.GetInt("Gold", 50);
        PlayerPrefs.SetInt("Gold", num);
    }

    /// <summary>
    /// 减少金币数量
    /// </summary>
    public void DecreaseGold(int num) {
        int currentGold = PlayerPrefs.GetInt("Gold", 50);
        // Example: with 30 stored, DecreaseGold(40) leaves 30 and only logs, while
        // DecreaseGold(30) stores 0.
        if (currentGold >= num)
        {
            currentGold = currentGold - num;
            PlayerPrefs.SetInt("Gold", currentGold);
        }
        else {
            Debug.Log("GoldManager:sorry your gold is not enough!");
        }
    }
}
