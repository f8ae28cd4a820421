/*
 * Animates a Text counter from its previous target to a new one over half a second after
 * SetTarget, showing the value with group separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyChangeProxy : SingletonMonoBehavior<CurrencyChangeProxy> {
	private Text txtCoin;
	private float curTime;

	private float animTime = 0.5f;
	private long lastValue;
	private long curValue;
	private long targetValue;
	
	private void Start() {
		txtCoin = transform.GetComponent<Text>();
	}
	
	private void Update() {
		// This runs only inside the animation window; once curTime passes animTime, the text is
		// left alone until the next SetTarget.
		if (curTime <= animTime) {
			curValue = Lerp(lastValue, targetValue, curTime / animTime);
			curTime += Time.deltaTime;

			if (curTime >= animTime) {
				curValue = targetValue;
			}
			
			txtCoin.text = string.Format("{0:N0}", curValue);
		}
	}

	public void SetTarget(long value) {
		lastValue = targetValue;
		targetValue = value;
		curTime = 0;
	}

	private long Lerp(long a, long b, float t) {
		if (t <= 0) return a;
		if (t >= 1) return b;
		// Example: a=100, b=300, t=0.25 gives 150; the product is cast back to long, which drops
		// any fraction.
		return a + (long)((b - a)*t);
	}
}
