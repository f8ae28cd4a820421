/*
 * Makes a CanvasGroup pulse without end: on enable it starts fully visible and fades out over 2.5
 * s, then back in, with each tween's completion starting the other.
 */
using DG.Tweening;
using UnityEngine;

public class FadeProxy : MonoBehaviour {
	private CanvasGroup group;

	private const float ANIM_TIME = 2.5f;
	private Tweener appearTN;
	private Tweener disTN;
	
	private void Awake() {
		group = transform.GetComponent<CanvasGroup>();
	}

	private void OnEnable() {
		group.alpha = 1;
		DisAppear();
	}

	private void OnDisable() {
		// Killing without completing keeps the OnComplete callbacks from restarting the loop.
		appearTN.Kill(false);
		disTN.Kill(false);
	}

	private void Appear() {
		appearTN = group.DOFade(1, ANIM_TIME);
		appearTN.OnComplete(DisAppear);
	}

	private void DisAppear() {
		disTN = group.DOFade(0, ANIM_TIME);
		disTN.OnComplete(Appear);
	}
}
