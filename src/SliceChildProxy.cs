/*
 * Tags the object UnSlice for 0.15 seconds after Start, then restores the tag it had in Awake.
 */
using System.Collections;
using UnityEngine;

public class SliceChildProxy : MonoBehaviour {
	private string childTag;
	private float waitTime = 0.15f;

	private void Awake() {
		// The tag is captured in Awake so the saved value is the one before Start overwrites it.
		childTag = transform.tag;
	}

	private void Start() {
		transform.tag = "UnSlice";
		StartCoroutine(CoCanSlice());
	}

	private IEnumerator CoCanSlice() {
		yield return new WaitForSeconds(waitTime);
		transform.tag = childTag;
	}
}
