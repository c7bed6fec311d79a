/*
 * Plays a one-shot pointer animation: Init shows the object, then Update sets sprites "0" through
 * "6" every 0.1 seconds and hides the object.
 */
using UnityEngine;
using ZalvaNo;

public class TargetPointer : MonoBehaviour {
    public UISprite _TargetPointer;
    private int PointerSprStatus = 0;
    private float _time = 0F;

	public void Init() {
        PointerSprStatus = 0;
        this.gameObject.SetActive(true);
	}

	void Update () {
        // Dividing by timeScale keeps the animation from stretching in slow motion.
        _time += Time.deltaTime / Time.timeScale;
        if (_time > 0.1f) {
            _time = 0f;
            _TargetPointer.spriteName = PointerSprStatus.ToString();
            ++PointerSprStatus;
            if (PointerSprStatus > 6) {
                PointerSprStatus = 0;
                this.gameObject.SetActive(false);
            }
        }	
	}
}
