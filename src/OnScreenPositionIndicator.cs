/*
 * Shows an on-screen marker for this object every frame while indicatorGO is assigned. When the
 * object is in front of the player and inside the screen, the marker sits over it at 45% opacity.
 * Otherwise it turns fully opaque and is pushed 500 pixels from the screen centre toward the
 * object. In both cases the point is clamped to a 5% margin and converted into the parent
 * RectTransform's local space before the marker is placed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OnScreenPositionIndicator : MonoBehaviour {

    public GameObject indicatorGO = null;
    public GameObject playerGO = null;

    /// <summary>
    /// Looked up once in Start from indicatorGO, so an indicator without an Image is still
    /// positioned but never recoloured.
    /// </summary>
    private Image indicatorImage = null;

    // Use this for initialization
    void Start () {
        if (indicatorGO) indicatorImage = indicatorGO.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if (indicatorGO)
            SetIndicator();
	}

    public void SetIndicator()
    {
        var screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        var indicatorParent = indicatorGO.transform.parent as RectTransform;

        // The in-front test uses the player's local z axis, not the camera's, so it depends on the
        // player facing roughly where the camera looks.
        var vectorToTarget = playerGO.transform.InverseTransformPoint(transform.position);
        if (vectorToTarget.z > 0f && screenPoint.x > 0 && screenPoint.x < Screen.width && screenPoint.y > 0 && screenPoint.y < Screen.height)
        {
            if (indicatorImage)
                indicatorImage.color = new Color(1, 1, 1, 0.45f);
        }
        else
        {
            if (indicatorImage)
                indicatorImage.color = new Color(1, 1, 1, 1);

            var screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
            var trueTargetPosition = screenPoint - (Vector3)screenCenter;
            trueTargetPosition.Normalize();
            // A negative screenPoint.z means the object is behind the camera, where the projection
            // is mirrored, so the direction is flipped to point the marker toward the correct
            // side.
            if (screenPoint.z > 0)
                screenPoint = trueTargetPosition * 500 + (Vector3)screenCenter;
            else
                screenPoint = trueTargetPosition * 500 * -1 + (Vector3)screenCenter;
        }
        // For example, on a 1920x1080 screen x is kept between 96 and 1824 and y between 54 and
        // 1026.
        screenPoint = new Vector3(
                Mathf.Clamp(screenPoint.x, Screen.width * 0.05f, Screen.width * 0.95f),
                Mathf.Clamp(screenPoint.y, Screen.height * 0.05f, Screen.height * 0.95f),
                0
            );
        Vector2 localPos;
        // A null camera is what this call expects for a Screen Space Overlay canvas.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(indicatorParent, screenPoint, null, out localPos))
        {
            indicatorGO.SetActive(true);
            indicatorGO.transform.localPosition = localPos;
        }
    }



}
