/*
 * Polls mouse button 0 through the camera given to SetInputCamera, raising static events for touch
 * start and end and for each new collider under the held pointer; with no camera set, Update does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Turns the pointer into the game's input events: the start and end of a touch, the board object
/// under the finger (each time it changes), and the presses that MyButton reports.
/// </summary>
public class UserInputManager : Singleton<UserInputManager>
{
    public static event ButtonDown onButtonDown;
    public static event ButtonUp onButtonUp;
    public static event ButtonHover onButtonPressed;
    public static event BeginScreenTouch onBeginScreenTouch;
    public static event EndScreenTouch onEndScreenTouch;

    private static Camera inputCamera;
    private GameObject lastPressed;

    public static void SetInputCamera(Camera camera)
    {
        inputCamera = camera;
        // Instance creates the component when none exists, so this also starts its Update.
        Instance.enabled = true;
    }

    public static void TriggerButtonDownEvent(GameObject button)
    {
        if (onButtonDown != null)
        {
            onButtonDown(button);
        }
    }

    public static void TriggerButtonUpEvent(GameObject button)
    {
        if (onButtonUp != null)
        {
            onButtonUp(button);
        }
    }

    private void Update()
    {
        if (inputCamera == null)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Cleared on each press so the first object touched is reported even if the last touch
            // ended on it.
            lastPressed = null;
            if (onBeginScreenTouch != null)
            {
                onBeginScreenTouch();
            }
        }
        RaycastHit hit;
        // Sliding over one object reports it once; leaving all colliders keeps lastPressed, so
        // returning to that object reports nothing.
        if (Input.GetMouseButton(0) && Physics.Raycast(inputCamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject != lastPressed)
        {
            lastPressed = hit.collider.gameObject;
            if (onButtonPressed != null)
            {
                onButtonPressed(lastPressed);
            }
        }
        if (Input.GetMouseButtonUp(0) && onEndScreenTouch != null)
        {
            onEndScreenTouch();
        }
    }
}
