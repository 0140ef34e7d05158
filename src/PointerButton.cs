/*
 * Tracks a UI press on this object: OnPointerDown stores the press position and sets MoveForward,
 * and OnPointerUp clears it. Update separately compares the mouse height with the previous frame
 * and prints a direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerButton : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler
{
    public bool MoveForward;
    Vector3 lastpos = Vector3.zero;
    Vector2 pressPosition;
    int count;

    // Use this for initialization
    void Start()
    {
        lastpos = Input.mousePosition;
    }
    // Update is called once per frame
    void Update()
    {
        // Equal heights print Forward because the first test uses <=, so a mouse that does not
        // move reports Forward every frame.
        if (lastpos.y <= Input.mousePosition.y)
        {
            print("Forward");
        }
        else if (lastpos.y >= Input.mousePosition.y)
        {
            print("Backward");
        }
        lastpos = Input.mousePosition;

        // pressPosition holds the position of the last press, in screen pixels.
        if (MoveForward && pressPosition.y > 0 && pressPosition.y < 60)
        {
            count = 0;
        }
    }


    #region IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
        MoveForward = true;
    }
    #endregion
    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        MoveForward = false;
    }
    #endregion
}
