/*
 * Turns mouse drags into sprite slices. While the left button is held, it samples world positions
 * at a fixed interval into a short list and slices along each segment from an older sample to the
 * newest. It pushes the cut pieces along the stroke and moves the trail to the cursor. Each frame,
 * the pieces collected from that frame's slices are posted with RecycleChild and moved to z -1,
 * and then the slice list is emptied.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchCtrl : MonoBehaviour
{
	private TrailRenderer m_TrailRenderer;

	public float m_MouseRecordInterval = 0.05f;
	private float m_MouseRecordTimer;
	/// <summary>
	/// Caps the sample list; with the defaults it holds at most 5 samples spanning about 0.25 s.
	/// </summary>
	public int m_MaxMousePositions = 5;

	private List<MousePosition> m_MousePositions = new List<MousePosition>();
	private List<SpriteSlicer2DSliceInfo> m_SlicedSpriteInfo = new List<SpriteSlicer2DSliceInfo>();

	private struct MousePosition
	{
		public Vector3 m_WorldPosition;
		public float m_Time;
	}
    private void Start()
    {
        m_TrailRenderer = GetComponentInChildren<TrailRenderer>();
    }
    void Update ()
	{
		if (Input.GetMouseButton(0))
		{
            bool lastPosSaved = false;
			m_MouseRecordTimer -= Time.deltaTime;
			if (m_MouseRecordTimer <= 0)
			{
				MousePosition mousePosition = new MousePosition();
                mousePosition.m_WorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePosition.m_Time = Time.time;
				m_MousePositions.Add(mousePosition);
				m_MouseRecordTimer = m_MouseRecordInterval;
                lastPosSaved = true;
				if (m_MousePositions.Count > m_MaxMousePositions)
				{
					m_MousePositions.RemoveAt(0);
				}
            }

			if (m_MousePositions.Count > 0)
			{
				// Drops the oldest sample once it is older than interval × max (0.05 × 5 = 0.25 s
				// by default), at most one per frame.
				if (Time.time - m_MousePositions[0].m_Time > m_MouseRecordInterval * m_MaxMousePositions)
				{
					m_MousePositions.RemoveAt(0);
				}
			}

            // Slicing runs only on frames that added a sample, and each older point is paired with
            // the newest one.
            if (lastPosSaved)
			{
				//Loop through all the mose positions and try to slice sprites from the last added mouse position 
				//to all the previous mouse positions
				for (int i = 0; i < m_MousePositions.Count - 1; ++i)
				{
					//Slice all the sprites that are inside this area
					SpriteSlicer2D.SliceAllSprites(m_MousePositions[i].m_WorldPosition, m_MousePositions[m_MousePositions.Count - 1].m_WorldPosition,
                        true, ref m_SlicedSpriteInfo);

					//If we sliced any sprites then clear our mouse positions list to start over.
					if (m_SlicedSpriteInfo.Count > 0)
					{
                        for (int j = 0; j < m_SlicedSpriteInfo.Count; j++)
                        {
                            for (int k = 0; k < m_SlicedSpriteInfo[j].ChildObjects.Count; k++)
                            {
                                // Each piece is pushed with force 100 along the unit vector from
                                // the older sample to the newest.
                                var direction = (m_MousePositions[m_MousePositions.Count - 1].m_WorldPosition - m_MousePositions[i].m_WorldPosition);
                                direction.Normalize();
                                m_SlicedSpriteInfo[j].ChildObjects[k].GetComponent<Rigidbody2D>().AddForce(direction * 100);
                            }
                        }
                        m_MousePositions.Clear();
                        break;
					}
				}
			}

			//Move the trail object to where the mouse is
			if (m_TrailRenderer)
			{
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Sets z to 0 so the trail sits at z 0 rather than at the depth ScreenToWorldPoint
                // returns for a zero screen z.
                mousePos.z = 0;
                m_TrailRenderer.transform.position = mousePos;
			}
		}
		else
		{
			// Releasing the button ends the stroke, so the next press starts with no old samples.
			m_MousePositions.Clear();
		}
        // Runs whether or not the button is held, so every piece in the list is handed off and the
        // list starts empty next frame.
        for (int i = 0; i < m_SlicedSpriteInfo.Count; i++)
        {
            for (int j = m_SlicedSpriteInfo[i].ChildObjects.Count, k = 0; k < j; ++k)
            {
                var slice = m_SlicedSpriteInfo[i].ChildObjects[k];
                Send.SendMsg(SendType.RecycleChild, slice);
                Vector3 pos = slice.transform.position;
                pos.z = -1f;
                m_SlicedSpriteInfo[i].ChildObjects[k].transform.position = pos;
            }
        }
        m_SlicedSpriteInfo.Clear();
    }
}
