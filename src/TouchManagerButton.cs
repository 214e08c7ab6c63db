/*
 * Turns mouse or touch input into OnTouchDown, OnTouchUp and OnTouchDrag messages for hud-layer
 * objects within 20 units, but only while the game is playing. The editor's Fire1 button stands in
 * for a single touch. On devices, the first finger to press on a hud collider becomes the owner,
 * and later touch phases use ownerFingerId and a per-frame token to decide when to release it.
 */
using UnityEngine;

/// <summary>
/// This script should be put in each camera, when attached to the camera it will track touches that hit colliders on that camera.
/// </summary>


public class TouchManagerButton : MonoBehaviour {
	
    public GameObject button;
    int layerMask;
    public bool testInEditor = true;
    /// <summary>
    /// valueValidate alternates between 1 and 2 each playing frame. valueValidateMe copies it while
    /// the owner finger is over button, so a mismatch means the owner was not seen there earlier in
    /// the current frame.
    /// </summary>
    int valueValidateMe = 1;
    int valueValidate = 1;
    int valueValidateAux = 2;
	
    /// <summary>
    /// A value of -1 means no finger owns the button.
    /// </summary>
    int ownerFingerId = -1;
    float distance = 20;

    void Start() {
        layerMask = 1 << LayerMask.NameToLayer("hud");
    }

    void Update() {
        if (GameManager.current.state == GameState.Playing) {
            RaycastHit hit;
            Ray screenRay;
            if (Application.isEditor && testInEditor) {
                screenRay = camera.ScreenPointToRay(Input.mousePosition);
                // GetButtonDown is checked first, so the press frame sends only OnTouchDown and
                // never OnTouchDrag.
                if (Input.GetButtonDown("Fire1")) {
                    if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                        hit.transform.gameObject.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (Input.GetButtonUp("Fire1")) {
                    if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                        hit.transform.gameObject.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (Input.GetButton("Fire1")) {
                    if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                        hit.transform.gameObject.SendMessage("OnTouchDrag", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else {
                for (int i = 0; i < Input.touchCount; ++i) {
                    Touch touch = Input.GetTouch(i);
                    screenRay = camera.ScreenPointToRay(touch.position);
                    switch (touch.phase) {
                        case TouchPhase.Began:
                            if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                                GameObject go = hit.transform.gameObject;
                                // A press is delivered only when no finger owns the button; other
                                // fingers are ignored until it is released.
                                if (ownerFingerId == -1) {
                                    ownerFingerId = touch.fingerId;
                                    go.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                            break;
								
                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            // Any finger ending over a hud collider clears ownership, even one
                            // that is not the owner; an ending touch off the layer sends nothing.
                            if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                                ownerFingerId = -1;
                                hit.transform.gameObject.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
                            }
                            break;
							
                        default:
                            if (Physics.Raycast(screenRay, out hit, distance, layerMask)) {
                                GameObject go = hit.transform.gameObject;
                                if (button == go && ownerFingerId == touch.fingerId) {
                                    valueValidateMe = valueValidate;
                                }
                                else if (button != go && ownerFingerId == touch.fingerId) {
                                    ownerFingerId = -1;
                                    hit.transform.gameObject.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
                                    break;
                                }
                                else if (valueValidateMe != valueValidate) {
                                    ownerFingerId = -1;								
                                    hit.transform.gameObject.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
                                    break;
                                }
                            }
                            break;
                    }
                }
            }
            // Flips valueValidate between 1 and 2, for example 1 this frame and 2 the next, so
            // last frame's stamp no longer matches.
            int aux = valueValidate;
            valueValidate = valueValidateAux;
            valueValidateAux = aux;
        }
    }
}
