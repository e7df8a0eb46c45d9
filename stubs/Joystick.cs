// Stands in for the joystick base class that FixedJoystick, FloatingJoystick and DynamicJoystick
// derive from, written from their callers (not the original). A finger pressed on the control and
// dragged gives Horizontal and Vertical, -1..1 over the background's radius.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField] protected RectTransform background;
    [SerializeField] private RectTransform handle;
    private Vector2 input;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    protected virtual void Start()
    {
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - (Vector2)background.position) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    // Where a screen point lies in the joystick's own space.
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        return screenPosition - (Vector2)transform.position;
    }
}

public class VariableJoystick : Joystick
{
}
