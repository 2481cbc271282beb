/*
 * Spins a wheel with a random push when a drag ends, then checks its angle every half second until
 * it settles. The final angle is turned into a gift index by adding up slice widths, and the index
 * is reported to GameManager.Instance. isRotating blocks a second push until the wheel has been
 * seen at rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateSpin : MonoBehaviour , IBeginDragHandler , IDragHandler , IEndDragHandler
{
    [SerializeField]
    private Vector2 forceMax;
    [SerializeField]
    private Vector2 forceMin;
    [SerializeField]
    private int[] angleOfGift;
    private Rigidbody2D rigid;
    private RectTransform rect;
    private bool isRotating;
    private Vector3 lastRotation;
    private Vector3 newRotation;

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        rect = GetComponent<RectTransform>();
        isRotating = false;

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
       
    }
    public void OnDrag(PointerEventData eventData)
    {
        

        
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        Rotation();
    }
    public void Rotation()
    {
        // A drag that ends while the wheel is still turning is ignored.
        if (isRotating == false)
        {
            Vector2 force = new Vector3(Random.Range(forceMin.x, forceMax.x), Random.Range(forceMin.y, forceMax.y));
            isRotating = true;
            rigid.AddForceAtPosition(force, new Vector2(0, 1), ForceMode2D.Force);
            StartCoroutine(WaitSpinning());
        }
    }
    IEnumerator WaitSpinning()
    {
        while (isRotating)
        {
            yield return new WaitForSeconds(0.5f);
            newRotation = rect.rotation.eulerAngles;
            // The wheel counts as settled once its z angle has moved at most 0.5 degrees during
            // the last half second.
            if (lastRotation.z <= (newRotation.z + 0.5f) && lastRotation.z >= (newRotation.z - 0.5f))
            {
                isRotating = false;
                TinhGiaTri();
            }
            else
            {
                lastRotation = newRotation;
            }
        }
    }
    void TinhGiaTri()
    {
        int temp = 0;
        // Adds up slice widths until the running sum passes the angle, and the index at that point
        // is the gift. With widths of 45 and z at 100, the sums 45, 90 and 135 give gift 3.
        for (int i = 0; i <= angleOfGift.Length; i++)
        {
            if (temp <= newRotation.z)
            {
                temp += angleOfGift[i % angleOfGift.Length];
            }
            else
            {
                GameManager.Instance.ShowResultSpinning(i);
                Debug.Log("Qua tang so: " + i);
                break;
            }

        }


    }
  
   
}
