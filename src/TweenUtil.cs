/*
 * LeanTween cancel helpers. Both ref overloads clear the stored reference, and the second cancels
 * only if the tween targets the given transform. CancelAllInChildren covers an object and its
 * direct children.
 */
using UnityEngine;

public class TweenUtil
{
    public static void Cancel(ref LTDescr tween)
    {        
        if (tween != null)
        {
            LeanTween.cancel(tween.id);
            tween = null;
        }
    }

    public static void Cancel(ref LTDescr tween, Transform transform)
    {
        if (tween != null)
        {
            if (transform == tween.trans)
            {
                LeanTween.cancel(tween.id);
            }
            tween = null;
        }
    }

    public static void CancelAllInChildren(GameObject gameObject)
    {
        foreach (Transform t in gameObject.transform)
        {       
            LeanTween.cancel(t.gameObject);
        }
        LeanTween.cancel(gameObject);
    }
}
