/*
 * Scales a bar's foreground width by a fraction of the width recorded in Start; for example, a
 * 200-unit bar set to 0.25 becomes 50 units wide.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {

    RectTransform foreground;
    float referencewidth;

	public void Start () {
        foreground = transform.Find("Foreground").GetComponent<RectTransform>();
        referencewidth = foreground.rect.width;
	}
	
	public void SetValue (float value) {
        float width = referencewidth*value;
        foreground.sizeDelta = new Vector2(width, foreground.sizeDelta.y);
	}

}
