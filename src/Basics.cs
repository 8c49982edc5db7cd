/*
 * Loops two cubes back and forth forever, one through a DOTween move shortcut and one through a
 * generic getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // SetRelative treats (-2,2,0) as an offset, so the cube yoyos between its start and start
        // plus that offset.
        cubeA.DOMove(new Vector3(-2,2,0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2,2,0), 1) .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
