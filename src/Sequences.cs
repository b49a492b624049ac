/*
 * Builds one DOTween sequence: the target rises to y = 2 while it rotates, then squashes its y
 * scale. A relative x move spanning the whole two seconds is inserted at time 0, and the sequence
 * plays four yoyo loops.
 */
using UnityEngine;
using DG.Tweening;
using Guest_05.Scripts;

public class Sequences : MonoBehaviour
{
    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        Sequence sq = DOTween.Sequence();
        sq.Append(target.DOMoveY(2, 1));
        sq.Join(target.DORotate(new Vector3(0, 135, 0), 1f));
        sq.Append(target.DOScaleY(0.2f, 1));
        // Duration() is 2 at this point, so the x move covers both steps.
        sq.Insert(0, target.DOMoveX(4, sq.Duration()).SetRelative());
        sq.SetLoops(4, LoopType.Yoyo);
    }
}
