/*
 * Shifts a UI element by a fixed offset once at start, when ThisPlatform reports an iPhone X.
 * Without an assigned target it moves its own GameObject.
 */
using UnityEngine;

public class ScalerForIPhoneX : MonoBehaviour {

    public Vector3 position;
    public GameObject ObjectForChangePosition;

    // Use this for initialization
    void Start () {

        if (ThisPlatform.IsIphoneX)
        {
            if (ObjectForChangePosition == null)
            {
                ObjectForChangePosition = this.gameObject;
            }
            RectTransform r = ObjectForChangePosition.GetComponent<RectTransform>();
            // Only x and y are offset. The two-argument constructor sets z to zero.
            r.anchoredPosition3D = new Vector3(r.anchoredPosition3D.x + position.x, r.anchoredPosition3D.y + position.y);
        }
    }
}
