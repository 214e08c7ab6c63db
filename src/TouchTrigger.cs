/*
 * Reacts to the touch messages sent by TouchManager and to OnSelected and OnUnselected. Each
 * handler acts only when the message matches type and the component is enabled. DoTriggerResponse
 * then creates, destroys, replaces, broadcasts to or animates the target, falling back to this
 * object when no target is set.
 */
using UnityEngine;

public class TouchTrigger : MonoBehaviour {
    //UP event is raised when tap ends
    //DOWN event is raised when tap begins
    public enum TouchTriggerEvent
    {
        Drag,
        Down,
        Up,
        Selected,
        Unselected
    }

    //CREATE clones source onto current transform
    //DESTROY destroys target or self
    //TRIGGER executes the "DoTrigger" function
    //REPLACE replaces target or self with source
    //ANIMATE plays animation on target or self
    public enum TouchTriggerMode
    {
        Create,
        Destroy,
        Trigger,
        Replace,
        Animate
    }

    public TouchTriggerEvent type;
    public TouchTriggerMode mode;
    public bool repeat = false;
    /// <summary>
    /// The number of times the trigger may act when repeat is off.
    /// </summary>
    public int counter = 1;
    public GameObject target;
    public GameObject source;
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    void DoTriggerResponse()
    {
        // The counter is decremented before the test. With counter 1, the first call leaves 0 and
        // acts, and the second leaves -1 and does nothing unless repeat is set.
        counter--;
        if (counter >= 0 || repeat)
        {
            GameObject go = target;
            if (target == null)
            {
                go = gameObject;
            }
            switch (mode)
            {
                case TouchTriggerMode.Create:
                    if (source != null)
                    {
                        // Create places the clone at this object's transform, not the target's.
                        Instantiate(source, transform.position, transform.rotation);
                    }
                    break;
                case TouchTriggerMode.Destroy:
                    Destroy(go);
                    break;
                case TouchTriggerMode.Trigger:
                    // Sends DoTrigger to the target and to all of its children.
                    go.BroadcastMessage("DoTrigger");
                    break;
                case TouchTriggerMode.Replace:
                    // Replace does nothing without a source, so the target is never destroyed
                    // without something taking its place.
                    if (source != null)
                    {
                        Instantiate(source, go.transform.position, go.transform.rotation);
                        Destroy(go);
                    }
                    break;
                case TouchTriggerMode.Animate:
                    go.animation.Play();
                    break;
            }
        }
    }

    void OnTouchUp(int touchIndex)
    {
        if (type == TouchTriggerEvent.Up && enabled)
        {
            DoTriggerResponse();
        }
    }

    void OnTouchDown(int touchIndex)
    {
        if (type == TouchTriggerEvent.Down && enabled)
        {
            DoTriggerResponse();
        }
    }

    void OnTouchDrag(int touchIndex)
    {
        if (type == TouchTriggerEvent.Drag && enabled)
        {
            DoTriggerResponse();
        }
    }

    void OnSelected()
    {
        if (type == TouchTriggerEvent.Selected && enabled)
        {
            DoTriggerResponse();
        }
    }

    void OnUnselected()
    {
        if (type == TouchTriggerEvent.Unselected && enabled)
        {
            DoTriggerResponse();
        }
    }
}
