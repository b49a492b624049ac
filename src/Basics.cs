/*
 * Shows two ways to tween in DOTween: a DOMove shortcut and a generic getter/setter tween, each
 * moving its cube by a relative (-2, 2, 0) over one second and ping-ponging forever.
 */
using UnityEngine;
using DG.Tweening;
using Guest_05.Scripts;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    // Start is called before the first frame update
    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        
        // A loop count of -1 repeats forever, and Yoyo plays each pass back and forth.
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative().SetLoops(-1, LoopType.Yoyo);
        
    }
}
