using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// The class that inherits the interfaces for event system
public class JoystickLeft : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    // This will be used to store the direction that we are going
    // to set based on our drag.
    public Vector3 InputDirection
    {
        get;
        set;
    }

    // This will be our background image.
    Image bgImage;
    // This will our joystick.
    Image joystickImage;

    void Start()
    {
        bgImage = GetComponent<Image>();
        joystickImage = transform.GetChild(0).GetComponent<Image>();

        InputDirection = Vector3.zero;
    }

    public void OnDrag(PointerEventData ped)
    {
        Vector2 pos = Vector2.zero;

        // pos is local to the background. Divided by its size and doubled, a centred pivot puts
        // the rim at ±1.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            bgImage.rectTransform,
            ped.position,
            ped.pressEventCamera,
            out pos))
        {
            pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);

            float x = pos.x * 2;
            float z = pos.y * 2;

            // Screen y maps to world z, so the vector lies on the ground plane.
            InputDirection = new Vector3(x, 0, z);
            // Clamped to unit length so diagonals are no faster.
            InputDirection = (InputDirection.magnitude > 1.0f) ? InputDirection.normalized : InputDirection;

            // The knob moves at most a third of the background's size. A 300-wide background puts
            // it 100 to the right at full right.
            joystickImage.rectTransform.anchoredPosition =
                new Vector3(InputDirection.x * (bgImage.rectTransform.sizeDelta.x / 3),
                InputDirection.z * (bgImage.rectTransform.sizeDelta.y / 3));

        }
    }

    /// <summary>
    /// Left empty, but implementing the down handler is what makes the EventSystem deliver
    /// OnPointerUp.
    /// </summary>
    public void OnPointerDown(PointerEventData ped)
    {
    }

    public void OnPointerUp(PointerEventData ped)
    {
        InputDirection = Vector3.zero;
        joystickImage.rectTransform.anchoredPosition = Vector3.zero;
    }
}
