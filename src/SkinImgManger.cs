/*
 * Drives one skin tile in the skin grid. Start reads the skin ID from the parent's name. Every
 * frame, the lock, New and equipped marks are set from PlayerPrefs keys. A click records the tile
 * and its ID on SkinManger and opens the unlock layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinImgManger : MonoBehaviour {
    // New标记
    private Transform m_newMark;
    // 当前装备的标记
    private Transform m_mark;
    // 锁子
    private Transform m_lock;
    //皮肤按钮
    private Button m_btn;
    // 皮肤ID
    private int m_skinID;
    // Use this for initialization
    void Start () {
        m_btn = GetComponent<Button>();
        m_btn.onClick.AddListener(OnButtonClick);
        m_newMark = transform.Find("new");
        m_mark = transform.Find("mark");
        m_lock = transform.Find("lock");
        


        // The ID is the text after the first seven characters, e.g. "skinImg12" gives 12, matching
        // the skinImg{ID} names SkinManger gives its tiles; a shorter name or a non-numeric tail
        // makes Substring or int.Parse throw.
        string itemName = this.transform.parent.name;
        if (itemName.Substring(7) != null)
        {
            m_skinID = int.Parse(itemName.Substring(7));
        }
        else
        {
            Debug.Log("SkinImgManger:get skinID faild!");
        }

        SkinAttributeInit();
    }

    /// <summary>
    /// 皮肤属性初始化
    /// </summary>
    private void SkinAttributeInit()
    {
        //解锁状态
        string unlockStatusKey = string.Format("UnlockStatus{0}", m_skinID);
        string unlockStatus = PlayerPrefs.GetString(unlockStatusKey, "close");
        //新物品状态
        string newStatusKey = string.Format("NewItem{0}", m_skinID);
        string newStatus = PlayerPrefs.GetString(newStatusKey, "false");

        // 第一个默认开启
        if (m_skinID == 0)
        {
            // Skin 0 never shows the lock, and any other skin loses it only once its UnlockStatus
            // key reads "open"; nothing here turns the lock back on.
            m_lock.gameObject.SetActive(false);
        }
        else if (unlockStatus == "open")
        {
            m_lock.gameObject.SetActive(false);
        }

        if (newStatus == "false")
        {
            // Only the alpha differs between the two colours, so the mark is hidden or shown
            // without deactivating its object.
            m_newMark.GetComponent<Image>().color = new Vector4(255, 255, 255, 0);
        }
        else
        {
            m_newMark.GetComponent<Image>().color = new Vector4(255, 255, 255, 255);
        }
        //当前皮肤ID
        int curSkinID = PlayerPrefs.GetInt("CurSkinID", 0);
        // The equipped mark shows only on the tile whose ID equals CurSkinID; with nothing stored,
        // that default is 0, so skin 0 is marked.
        if (curSkinID != m_skinID)
        {
            m_mark.GetComponent<Image>().color = new Vector4(255, 255, 255, 0);
        }
        else
        {
            m_mark.GetComponent<Image>().color = new Vector4(255, 255, 255, 255);
        }
    }

    // Update is called once per frame
    void Update () {

        // Re-reading PlayerPrefs each frame lets the marks follow purchases and equips made in the
        // unlock layer without any notification.
        SkinAttributeInit();
    }

    /// <summary>
    /// 点击皮肤图案Button
    /// </summary>
    private void OnButtonClick()
    {
        // The tile and ID must be stored before the unlock layer is activated, because
        // UnlockLayer.OnEnable clones m_curSkin and reads m_curSkinID.
        SkinManger.Instance.m_curSkin = this.transform.parent.gameObject;
        SkinManger.Instance.m_curSkinID = m_skinID;
        SkinManger.Instance.SetUnlockLayerActive(true);
    }
}
