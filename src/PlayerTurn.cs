/*
 * Turns the view by dragging on a touch area. On press it stores the offset between the crosshair
 * image and the finger. Each drag turns the crosshair's distance from the offset finger point into
 * yaw and pitch steps applied to both the aim pivot and the gun camera. HeroController then eases
 * the body toward that pivot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Button turn.
/// </summary>
public class PlayerTurn : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private Image centerCrosshair;          // Hinh anh tam ngam
    [SerializeField]
    private Camera camGun;
    [SerializeField]
    private Camera camMain;
    [SerializeField]
    private GameObject pointDirectionRotate;
    [SerializeField,Range(-0.6f, 0.6f)]
    private float minRotateX;
    [SerializeField, Range(-0.6f, 0.6f)]
    private float maxRotateX;

    // Vector roi khoi mat hien tai
    private Vector3 offset;
    // Quay camera theo truc y
    private float rotationY;
    // Quay camera theo truc x
    private float rotationX;
    // toc do gan vi tri camera
    private float cameraSpeed = 20.0f;
    // field of view
    private float cameraFieldOfView;
    // Quaternion
    Quaternion ang;

    #region OnPointerDown
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector3 pos = new Vector3(eventData.position.x, eventData.position.y, 0f);
        offset = centerCrosshair.GetComponent<Image>().rectTransform.position - pos;
        // The current zoom is captured on press, so turning is slower while zoomed in.
        cameraFieldOfView = camMain.fieldOfView;
    }
    #endregion

    #region OnDrag
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 pos = new Vector3(eventData.position.x, eventData.position.y, 0f);
        Vector3 position = offset + pos;

        // A step grows with distance and field of view: at a field of view of 60, a 100-pixel gap
        // gives atan(0.2), about 11.3 degrees per drag event.
        rotationX = Mathf.Atan((centerCrosshair.GetComponent<Image>().rectTransform.position.y - position.y) * cameraFieldOfView / 30000) * Mathf.Rad2Deg;
        // Yaw follows the finger's sideways move alone.
        rotationY =
            Mathf.Atan((position.x - centerCrosshair.GetComponent<Image>().rectTransform.position.x) * cameraFieldOfView / 30000) * Mathf.Rad2Deg;

        pointDirectionRotate.transform.parent.Rotate(0, rotationY, 0);
        pointDirectionRotate.transform.Rotate(rotationX, 0, 0);

        camGun.transform.parent.Rotate(0, rotationY, 0);
        camGun.transform.Rotate(rotationX, 0, 0);

        ang = pointDirectionRotate.transform.localRotation;
        // Clamps the raw quaternion x component, not an angle; for pure pitch it is the sine of
        // half the angle, so 0.5 means 60 degrees. Only the pivot is clamped, not the gun camera.
        ang.x = Mathf.Clamp(ang.x, minRotateX, maxRotateX);
        pointDirectionRotate.transform.localRotation = ang;
        // The crosshair moves part of the way toward the finger point each event, by a fraction of
        // 20 times deltaTime.
        centerCrosshair.GetComponent<Image>().rectTransform.position =
                Vector3.Lerp(centerCrosshair.GetComponent<Image>().rectTransform.position, position, cameraSpeed * Time.deltaTime);
    }
    #endregion

    #region OnPointerUp
    public void OnPointerUp(PointerEventData eventData)
    {
        // On release, the crosshair returns to its anchored centre.
        centerCrosshair.GetComponent<Image>().rectTransform.anchoredPosition = Vector3.zero;
    }
    #endregion
}
