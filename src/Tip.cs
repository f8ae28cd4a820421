using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loops the hint's CanvasGroup alpha between 0.4 and 1, one second per leg, by chaining each
/// fade's completion into the other.
/// </summary>
public class Tip : MonoBehaviour
{
    private CanvasGroup group;
    private void Awake()
    {
        group = transform.GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // Kills the chain left from an earlier enable, so only one fade runs.
        group.DOKill();
        group.alpha = 0.4f;
        Appear();
    }
    void OnDisAppear()
    {
        // SetUpdate(true) makes the fade run on unscaled time, so the blink goes on while
        // timeScale is 0.
        group.DOFade(0.4f, 1.0f).SetUpdate(true).OnComplete(Appear);
    }

    void Appear()
    {
        group.DOFade(1.0f, 1.0f).SetUpdate(true).OnComplete(OnDisAppear);
    }
}
