/*
 * Rocks m_snag endlessly about its local Z axis: to m_agnle2, pause, back to m_angle1, pause.
 */
using UnityEngine;
using DG.Tweening;

public class SnapMove : MonoBehaviour {

	public GameObject m_snag;
	public float m_angle1 = 138f;
	public float m_agnle2 = -36f;
	public float m_rotateTime = 2f;
	public float m_rotateInterval = 1f;

	// Use this for initialization
	void Start () {
		//创建DoTween序列
		Sequence seq_1 = DOTween.Sequence();
		// The first turn starts from whatever rotation the object has when Start runs.
		seq_1.Append(m_snag.transform.DOLocalRotate(new Vector3(0, 0, m_agnle2), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).Append(m_snag.transform.DOLocalRotate(new Vector3(0, 0, m_angle1), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).SetLoops(-1);
	}
}
