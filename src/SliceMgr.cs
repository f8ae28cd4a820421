/*
 * Moves this object around inside walls read from RefAnim for the camera's ID and bounces it off
 * all four. On each change of diagonal quadrant it turns to a random heading. While it overlaps a
 * Box-layer object, it slices that sprite along its facing line with SpriteSlicer2D, pushes the
 * pieces and sends them off for recycling, and it flashes an arrow sprite on each hit.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening.Core;

public class SliceMgr : MonoBehaviour
{
    /// <summary>
    /// Only the signs of speedX and speedY set the direction of travel; the speed itself comes from
    /// curSpeed.
    /// </summary>
    private float speedX;
    private float speedY;
    private float curSpeed;
    private float curSpeedX;
    private float curSpeedY;
    private float curAngle;
    private SpriteRenderer lightSR;
    private const float SLICE_FORCE = 50;
    List<SpriteSlicer2DSliceInfo> m_SlicedSpriteInfo = new List<SpriteSlicer2DSliceInfo>();
    private RefAnim refAnim;
    private List<float> wallPosList;
    private const float MAX_FORCE = 10;
    private const float MINI_FORCE = 5;
    private SpriteRenderer arrowSR;
    /// <summary>
    /// Hide marks the arrow as showing and waiting to be hidden, and Show marks it as hidden and
    /// ready to flash again.
    /// </summary>
    private ArrowState arrowState = ArrowState.WaitHit;
    /// <summary>
    /// Remembers the last quadrant, so a new random angle is drawn only when the quadrant changes.
    /// </summary>
    private MoveState state;
    private Transform dirTrans;
    private float curTime;
    void Start()
    {
        dirTrans = transform.Find("dir");
        refAnim = RefAnim.cacheMap[Singleton<CameraProxy>.Instance.ID];
        // Read by index: 0 top, 1 bottom, 2 left, 3 right.
        wallPosList = refAnim.WallPos;
        lightSR = Util.GetChildControl<SpriteRenderer>(gameObject, "light");
        arrowSR = Util.GetChildControl<SpriteRenderer>(gameObject, "arrow");
        arrowSR.gameObject.SetActive(false);
    }

    void Update()
    {
        Move();
    }

    private void Move()
    {
        //左
        if (transform.position.x <= wallPosList[2] && speedX < 0)
        {
            speedX = -speedX;
        }
        //右
        if (transform.position.x >= wallPosList[3] && speedX >= 0)
        {
            speedX = -speedX;
        }
        //下
        if (transform.position.y <= wallPosList[1] && speedY < 0)
        {
            speedY = -speedY;
        }
        //上
        if (transform.position.y >= wallPosList[0] && speedY >= 0)
        {
            speedY = -speedY;
        }
        int dirX = speedX >= 0 ? 1 : -1;
        int dirY = speedY >= 0 ? 1 : -1;

        DirChange();
        CalculateSpeed(curAngle, dirX, dirY);
        float speed = Singleton<GlobalValueMgr>.Instance.baseSpeed;
        // Actual velocity is curSpeed split by the heading angle, then scaled by baseSpeed and
        // frame time.
        transform.position += new Vector3(speed * curSpeedX * Time.deltaTime, speed * curSpeedY * Time.deltaTime, 0);

    }
    private void DirChange()
    {
        float time = 0.5f;
        // A faster baseSpeed turns quicker: with baseSpeed 2 each turn takes 0.25 seconds.
        float rotateTime = time / Singleton<GlobalValueMgr>.Instance.baseSpeed;
        float maxAngle = 30;
        if (speedX >= 0 && speedY >= 0)
        {
            if (state == MoveState.Up)
            {
                return;
            }
            state = MoveState.Up;
            // A random heading within 30 degrees of the quadrant's diagonal: here -75 to -15.
            curAngle = Random.Range(-45 - maxAngle, -45 + maxAngle);
            transform.DOLocalRotate(new Vector3(0, 0, curAngle), rotateTime);

        }
        else if (speedX < 0 && speedY >= 0)
        {
            if (state == MoveState.Left)
            {
                return;
            }
            state = MoveState.Left;
            curAngle = Random.Range(45 - maxAngle, 45 + maxAngle);
            transform.DOLocalRotate(new Vector3(0, 0, curAngle), rotateTime);
        }
        else if (speedX < 0 && speedY < 0)
        {
            if (state == MoveState.Down)
            {
                return;
            }

            state = MoveState.Down;
            curAngle = Random.Range(135 - maxAngle, 135 + maxAngle);
            transform.DOLocalRotate(new Vector3(0, 0, curAngle), rotateTime);
        }
        else
        {
            if (state == MoveState.Right)
            {
                return;
            }
            state = MoveState.Right;
            curAngle = Random.Range(-135 - maxAngle, -135 + maxAngle);
            transform.DOLocalRotate(new Vector3(0, 0, curAngle), rotateTime);
        }
    }
    private void CalculateSpeed(float angle, int dirX, int dirY)
    {
        float absAngle = Mathf.Abs(angle);
        // Absolute values leave the signs to dirX and dirY and keep the total at curSpeed: at 120
        // degrees, x gets 0.866 and y 0.5 of it.
        curSpeedX = dirX * Mathf.Abs(curSpeed * Mathf.Sin(Mathf.Deg2Rad * absAngle));
        curSpeedY = dirY * Mathf.Abs(curSpeed * Mathf.Cos(Mathf.Deg2Rad * absAngle));
    }

    public void SetSpeed(float _speedX, float _speedY)
    {
        speedX = _speedX;
        speedY = _speedY;
        // Stores the magnitude: speeds (3, 4) give curSpeed 5.
        curSpeed = Mathf.Sqrt(Mathf.Pow(speedX, 2) + Mathf.Pow(speedY, 2));
    }

    /// <summary>
    /// Runs on every physics step while the overlap lasts, so an object can be sliced again on
    /// later steps.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Box"))
        {
            if (collision.gameObject.tag == "UnSlice")
            {
                return;
            }
            AppearArrowAnim();
            float halfLength = 20;

            Ray2D ray = new Ray2D(transform.position, (dirTrans.position - transform.position).normalized);
            // The cut is a 40 unit line centred on this object along the direction to the "dir"
            // child, reaching 20 units each way.
            Vector2 sliceStart = new Vector3(transform.position.x - ray.direction.x * halfLength, transform.position.y - ray.direction.y * halfLength);
            Vector2 sliceEnd = ray.origin + ray.direction * halfLength;
            SpriteSlicer2D.SliceSprite(sliceStart, sliceEnd, collision.gameObject, true, ref m_SlicedSpriteInfo);

            if (m_SlicedSpriteInfo.Count > 0)
            {
                for (int i = 0; i < m_SlicedSpriteInfo.Count; i++)
                {
                    for (int j = 0, count1 = m_SlicedSpriteInfo[i].ChildObjects.Count; j < count1; j++)
                    {
                        // Both parts fall between 5 and 10, so every piece is pushed up and to the
                        // right, at a force of 50 after normalising.
                        Vector2 dir = new Vector2(Random.Range(MINI_FORCE, MAX_FORCE), Random.Range(MINI_FORCE, MAX_FORCE));
                        dir.Normalize();
                        GameObject slicer = m_SlicedSpriteInfo[i].ChildObjects[j];
                        slicer.AddComponent<SliceChildProxy>();
                        slicer.GetComponent<Rigidbody2D>().AddForce(dir * SLICE_FORCE);
                        Send.SendMsg(SendType.RecycleChild, new object[] { slicer });
                        Vector3 vector3 = slicer.transform.position;
                        // Only z changes to -1; the piece keeps its x and y.
                        vector3.z = -1;
                        m_SlicedSpriteInfo[i].ChildObjects[j].transform.position = vector3;
                    }
                }
            }
            // The list is filled by reference, so it is emptied here before the next slice fills
            // it again.
            m_SlicedSpriteInfo.Clear();
        }



    }
    private void AppearArrowAnim()
    {
        if (arrowState == ArrowState.Hide)
        {
            // A hit while the arrow is still up only restarts the countdown, so the arrow stays
            // visible until 0.2 seconds after the last hit.
            curTime = 0;
            return;
        }
        curTime = 0;
        arrowState = ArrowState.Hide;
        arrowSR.transform.localPosition = new Vector3(0, 0.3f, 0);
        arrowSR.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        arrowSR.gameObject.SetActive(true);
        float speedTime = 0.05f;
        arrowSR.transform.DOLocalMoveY(-0.2648f / 2, speedTime);
        arrowSR.transform.DOScaleX(2.344f / 2, speedTime).OnComplete(() =>
        {
            StartCoroutine(CoHideArrow());
        });
    }
    private IEnumerator CoHideArrow()
    {
        float time = 0.2f;
        // Counts scaled frame time, so the wait stretches or shrinks with Time.timeScale.
        while (curTime < time)
        {
            curTime += Time.deltaTime;
            yield return null;
        }
        arrowState = ArrowState.Show;
        arrowSR.gameObject.SetActive(false);
    }
}
