/*
 * Scrolls a ScrollRect so that a target item moves to where the viewport sits. It converts both
 * centres into the scroll rect's local space, turns their gap into a change of normalizedPosition
 * and tweens to that over half a second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScrollMove : Singleton<ScrollMove>
{
    public void CenterOnItem(RectTransform target, ScrollRect scrollRect)
    {
        var viewPoint = scrollRect.viewport;
        var content = scrollRect.content;
        var holderWorldPoint = GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(target));
        var viewPortWorldPoint = GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(viewPoint));
        var offset = viewPortWorldPoint - holderWorldPoint;
        // Divides by the scrollable range, content size minus viewport size, so a 300 offset in
        // 1000 wide content behind a 400 wide viewport becomes 0.5.
        var normalOffset = new Vector2(offset.x / (content.rect.width - viewPoint.rect.width), offset.y / (content.rect.height - viewPoint.rect.height));
        var targetNormalPoint = scrollRect.normalizedPosition - normalOffset;
        // Clamping to 0..1 stops the tween from scrolling past either end of the content.
        targetNormalPoint.x = Mathf.Clamp01(targetNormalPoint.x);
        targetNormalPoint.y = Mathf.Clamp01(targetNormalPoint.y);
        DOTween.To(() =>
        {
            return scrollRect.normalizedPosition;
        }, x => scrollRect.normalizedPosition = x, targetNormalPoint, 0.5f);
    }
    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        // Shifts from the pivot to the rect's centre: a pivot x of 0 on a 100 wide rect adds 50.
        var pivotOffset = new Vector3(
            (0.5f - target.pivot.x) * target.rect.size.x,
            (0.5f - target.pivot.y) * target.rect.size.y, 0);
        var localPosition = target.localPosition + pivotOffset;
        // localPosition is in the parent's space, so the parent converts the centre to world
        // space.
        return target.parent.TransformPoint(localPosition);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }
}
