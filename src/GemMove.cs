using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mesh collider is made a convex trigger at start, because Unity only allows triggers on
/// convex mesh colliders.
/// </summary>
[RequireComponent(typeof(MeshCollider))]
public class GemMove : MonoBehaviour
{

    /// <summary>
    /// 角速度
    /// </summary>
    public float m_angle = 180f;

    // Start is called before the first frame update
    void Start()
    {
        this.GetComponent<MeshCollider>().convex = true;
        this.GetComponent<MeshCollider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {
        //沿中心轴的反方向移动一个角度，乘以Time.deltaTime是为了让相同的时间移动相同的角度
        transform.Rotate(Vector3.down, m_angle * Time.deltaTime);
    }

    void OnTriggerEnter(Collider collider)
    {
        // Only an object named exactly "Egg" collects the gem.
        if(collider.name == "Egg")
        {
            // After game over, touching the gem does nothing and it stays.
            if (GameData.Instance.m_isGameOver)
            {
                return;
            }
            CollisionCallBack();
        }
    }

    /// <summary>
    /// 碰撞回调
    /// </summary>
    private void CollisionCallBack()
    {
        AudioManger.Instance.OncePlay("star", 1f);
        GoldManager.Instance.AddGold(1);
        DiamondLayer.Instance.PlayAnimation();
        // Destroyed last, after the sound, coin and animation are started.
        GameObject.Destroy(this.gameObject);
    }
}
