/*
 * Chains move, rotate and scale steps on one target and plays the sequence yoyo four times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(target.DOMoveY(2, 1)).Join(target.DORotate(new Vector3(0, 135, 0), 1)).Append(target.DOScaleY(0.2f, 1));

        // Duration is 2 seconds here (1s move and rotate, then 1s scale), so the X move spans the
        // whole sequence.
        sequence.Insert(0, (target.DOMoveX(4, sequence.Duration()).SetRelative()));

        sequence.SetLoops(4, LoopType.Yoyo);

    }
}
