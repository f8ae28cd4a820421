/*
 * Each time a box is enabled, it picks a random food sprite from a range that widens with grade.
 * It also drops any polygon collider and adds one back through Util.AddMissingComponent. The
 * collider is destroyed again on disable.
 */
using System;
using UnityEngine;
/// <summary>
/// 待切割物体
/// </summary>
public class Box : MonoBehaviour
{
    private SpriteRenderer srBox;
    private const int MAX_FOOD_INDEX = 65;
    private void Awake()
    {
        srBox = transform.GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {

        if (transform.GetComponent<PolygonCollider2D>() != null)
        {
            Destroy(transform.GetComponent<PolygonCollider2D>());
        }
        // Each grade adds two food IDs, capped at 65. Integer Range excludes its max, so grade 0
        // picks 1001 or 1002, and grade 40 picks 1001 to 1065.
        int curLevelCount = (Singleton<GradeMgr>.Instance.CurGrade + 1) * 2;
        int foodID = 1001;
        curLevelCount = curLevelCount < MAX_FOOD_INDEX ? curLevelCount : MAX_FOOD_INDEX;
        string randomPath = UnityEngine.Random.Range(foodID, foodID + curLevelCount).ToString();
        var theSprite = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Box", randomPath);
        if (theSprite != null)
        {
            srBox.sprite = theSprite;
        }
        Util.AddMissingComponent<PolygonCollider2D>(transform);
    }
    private void OnDisable()
    {
        Destroy(transform.GetComponent<PolygonCollider2D>());
    }
}
