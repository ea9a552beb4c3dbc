/*
 * Moves m_snag endlessly between two local positions with a DOTween sequence: to m_pos2, pause,
 * back to m_pos1, pause, then repeat.
 */
using UnityEngine;
using DG.Tweening;

public class DangerMove : MonoBehaviour {

	public GameObject m_snag;
	public Vector3 m_pos1 = new Vector3(0, 0, 0);
	public Vector3 m_pos2 = new Vector3(0, 0, 0);
	public float m_moveTime = 2f;
	public float m_moveInterval = 1f;

	// Use this for initialization
	void Start () {
		//创建DoTween序列
		Sequence seq_1 = DOTween.Sequence();
		// SetLoops(-1) repeats without end, and the first leg starts from wherever m_snag sits
		// when Start runs.
		seq_1.Append(m_snag.transform.DOLocalMove(m_pos2, m_moveTime)).AppendInterval(m_moveInterval).Append(m_snag.transform.DOLocalMove(m_pos1, m_moveTime)).AppendInterval(m_moveInterval).SetLoops(-1);
	} 
}
