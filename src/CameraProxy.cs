/*
 * Sets the main camera's orthographic size from a RefAnim entry chosen by the screen's
 * width-to-height ratio, and keeps that entry's key in ID for later lookups. Example: 1080×2340
 * gives about 0.46, so entry 2 is used.
 */
using UnityEngine;

public class CameraProxy : Singleton<CameraProxy> {
	private Camera sceneCamera;

	public int ID;

	public void Init() {
		sceneCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		float hwRatio = (float)Screen.width / Screen.height;
		if (hwRatio >= 0.7f) {
			sceneCamera.orthographicSize = RefAnim.cacheMap[3].Scale;
			ID = 3;
		}
		else if (hwRatio >= 0.5) {
			sceneCamera.orthographicSize = RefAnim.cacheMap[1].Scale;
			ID = 1;
		}
		else if (hwRatio < 0.5f && hwRatio > 0.4f) {
			sceneCamera.orthographicSize = RefAnim.cacheMap[2].Scale;
			ID = 2;
		}
		else {
			sceneCamera.orthographicSize = RefAnim.cacheMap[1].Scale;
			ID = 1;
		}
	}
}
