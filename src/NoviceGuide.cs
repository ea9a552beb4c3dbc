/*
 * Endlessly slides the first child between local x 200 and -100, pausing briefly at 200.
 */
using DG.Tweening;
using UnityEngine;

public class NoviceGuide : MonoBehaviour
{
    private Transform m_finger;
    void Start()
    {
        m_finger = this.transform.GetChild(0);
        Sequence sequence = DOTween.Sequence();
        // SetLoops(-1) repeats the 1.3-second cycle forever: 0.5s out, 0.3s wait, 0.5s back.
        sequence.Append(m_finger.DOLocalMoveX(200, 0.5f)).AppendInterval(0.3f).Append(m_finger.DOLocalMoveX(-100, 0.5f)).SetLoops(-1);
    }

}
