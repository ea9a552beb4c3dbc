/*
 * Swings two objects about their local Z axis in two independent endless DOTween loops. Each one
 * turns to its second angle, pauses, turns back to its first angle and pauses again.
 */
using UnityEngine;
using DG.Tweening;

public class SnagMoveDouble : MonoBehaviour {

	public GameObject m_snag1;
	public GameObject m_snag2;
	public float m_angle11 = 138f;
	public float m_agnle12 = -36f;
	public float m_angle21 = 138f;
	public float m_agnle22 = -36f;
	public float m_rotateTime = 2f;
	public float m_rotateInterval = 1f;

	// Use this for initialization
	void Start () {
		//创建DoTween序列
		Sequence seq_1 = DOTween.Sequence();
		// RotateMode.Fast takes the shortest way round; with the defaults, 138 to -36 degrees is a
		// direct 174-degree turn.
		seq_1.Append(m_snag1.transform.DOLocalRotate(new Vector3(0, 0, m_agnle12), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).Append(m_snag1.transform.DOLocalRotate(new Vector3(0, 0, m_angle11), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).SetLoops(-1);
		Sequence seq_2 = DOTween.Sequence();
		seq_2.Append(m_snag2.transform.DOLocalRotate(new Vector3(0, 0, m_agnle22), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).Append(m_snag2.transform.DOLocalRotate(new Vector3(0, 0, m_angle21), m_rotateTime, RotateMode.Fast)).AppendInterval(m_rotateInterval).SetLoops(-1);
	}
}
