/*
 * Starts a DOTween move in Start from the local position to that position plus the offset and
 * back. A loop count of -1 makes it repeat forever, using the chosen ease.
 */
using DG.Tweening;
using UnityEngine;

public class TweenYoyo : MonoBehaviour
{

    public float XToOffset;
    public float YToOffset = 1;
    public float ZToOffset;
    public Ease EaseType;
    public float duration = 1;
    // Use this for initialization
    void Start ()
    {
	    transform.DOLocalMove(transform.localPosition + new Vector3(XToOffset, YToOffset, ZToOffset), duration)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(EaseType);
	}

}
