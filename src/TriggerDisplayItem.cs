/*
 * Pops an item into view: it is activated, shrunk to 0.1 scale and tweened back to its earlier
 * scale over 0.5 s with an overshooting ease, and then the optional callback runs.
 */
using UnityEngine;
using DG.Tweening;

public class TriggerDisplayItem : MonoBehaviour
{
    public int ID;
    public int ItemID;
    public float WaitForTime = 0.2f;

    public void Display(System.Action callback)
    {
        gameObject.SetActive(true);
        Vector3 v3 = transform.localScale;
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        transform.DOScale(v3, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
