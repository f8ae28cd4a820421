/*
 * Keeps the tab highlight and a horizontal scroll view in step. CompleteGrade recomputes where
 * each section starts, in normalized scroll position, from MainWindow's button counts. While the
 * view is moving, the position is mapped to a section, and JumpTag is broadcast when that section
 * changes. A TagBtnClick tweens the view to the clicked section's start over half a second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TagBtnMgr : MonoBehaviour {
    private GridLayoutGroup gridLayout;

    private RectTransform contentRect;

    private ScrollRect scrollRect;

    /// <summary>
    /// lastType starts at None so the first JumpTag call always broadcasts.
    /// </summary>
    private TagBtnType lastType;
    private TagBtnType curType;

    /// <summary>
    /// Nudges the position forward so that landing on a section's start, or just short of it
    /// through float rounding, counts as that section.
    /// </summary>
    private const float MOVE_OFFSET = 0.001f;

    private float speedPos;
    private float assistPos;
    private float gradePos;
    private float settingPos;

    private float interval;

    private void Awake() {
        scrollRect = transform.GetComponent<ScrollRect>();
        contentRect = Util.GetChildControl<RectTransform>(gameObject, "Content");
        gridLayout = Util.GetChildControl<GridLayoutGroup>(gameObject, "Content");
        
        lastType = TagBtnType.None;
        curType = TagBtnType.None;
    }

    private void OnEnable() {
        Send.RegisterMsg(SendType.CompleteGrade, CalcuItemInterval);
        Send.RegisterMsg(SendType.TagBtnClick, OnTagBtnClick);
    }
    
    private void OnDisable() {
        Send.UnregisterMsg(SendType.CompleteGrade, CalcuItemInterval);
        Send.UnregisterMsg(SendType.TagBtnClick, OnTagBtnClick);
    }
    
    private void Update() {
        // Nothing is checked while the view is at rest.
        if (scrollRect.velocity == Vector2.zero) {
            return;
        }
        
        JumpTag();
    }

    private void JumpTag() {
        float pos = scrollRect.horizontalNormalizedPosition + MOVE_OFFSET;

        // Until CompleteGrade arrives, all boundaries are zero and any position maps to Setting.
        // Example: an interval of 0.1 with 3, 2 and 2 buttons gives boundaries 0.3, 0.5 and 0.7,
        // so 0.45 reads as Assist.
        if (pos < assistPos)
        {
            curType = TagBtnType.Speed;
        }
        else if (pos < gradePos)
        {
            curType = TagBtnType.Assist;
        }
        else if (pos < settingPos)
        {
            curType = TagBtnType.Grade;
        }
        else
        {
            curType = TagBtnType.Setting;
        }

        if (curType != lastType) {
            lastType = curType;
            Send.SendMsg(SendType.JumpTag, new object[] {curType});
        }
    }

    private void OnTagBtnClick(params object[] objs) {
        TagBtnType type = (TagBtnType)objs[0];
        float scrollPos = 0;
        float duration = 0.5f;
        switch (type) {
            case TagBtnType.Speed:
                scrollPos = speedPos;
                break;
            case TagBtnType.Assist:
                scrollPos = assistPos;
                break;
            case TagBtnType.Grade:
                scrollPos = gradePos;
                break;
            case TagBtnType.Setting:
                scrollPos = settingPos;
                break;
            // Any other type, including None, scrolls back to the start.
            default:
                break;
        }

        scrollRect.DOHorizontalNormalizedPos(scrollPos, duration);
    }

    private void CalcuItemInterval(params object[] objs) {
        int speedBtnNum = BaseWindowWrapper<MainWindow>.Instance.speedBtnCount;
        int assistanceBtnNum = BaseWindowWrapper<MainWindow>.Instance.assistBtnCount;
        int gradeBtnNum = BaseWindowWrapper<MainWindow>.Instance.gradeBtnCount;
        int settingBtnNum = BaseWindowWrapper<MainWindow>.Instance.settingBtnCount;

        // Normalized position per cell; the position spans the content width less the viewport
        // width. Example: cell 200, spacing 20, content 2200, viewport 1100 gives 0.2, so 3 speed
        // buttons put assistPos at 0.6.
        interval = (gridLayout.cellSize.x + gridLayout.spacing.x) / (contentRect.rect.width - scrollRect.viewport.rect.width);
        
        speedPos = 0;
        assistPos = speedBtnNum * interval;
        gradePos = (speedBtnNum + assistanceBtnNum) * interval;
        settingPos = (speedBtnNum + assistanceBtnNum + gradeBtnNum) * interval;
        // Refreshes the highlight for the current position against the new boundaries.
        JumpTag();
    }
}
