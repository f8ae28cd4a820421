/*
 * Loops an object along four waypoints read from the RefAnim entry chosen by CameraProxy.ID, so
 * CameraProxy.Init must run first and TeachPos needs eight values. Each 2.5 s pass snaps back to
 * the first point.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TeachProxy : MonoBehaviour {
	private List<float> posList;
	private Vector3[] movePos = new Vector3[4];

	private void Start() {
		RefAnim refAnim = RefAnim.cacheMap[CameraProxy.Instance.ID];
		posList = refAnim.TeachPos;
		movePos[0] = new Vector3(posList[0], posList[1], 100);
		movePos[1] = new Vector3(posList[2], posList[3], 100);
		movePos[2] = new Vector3(posList[4], posList[5], 100);
		movePos[3] = new Vector3(posList[6], posList[7], 100);
		TeachAnim();
	}
	
	private void TeachAnim() {
		transform.position = movePos[0];
		// SetUpdate(true) runs the tween on unscaled time, so it keeps moving when the time scale
		// is zero.
		Tweener tw = transform.DOPath(movePos, 2.5f).SetUpdate(true);
		tw.OnComplete(TeachAnim);
	}
}
