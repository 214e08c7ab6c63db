/*
 * Slides this object into place from 768 units above its scene position, or from below when invert
 * is set. isViewButtons turns true only once the slide-in ends. Disappear clears that flag, slides
 * the object back out and destroys it. iTween's oncomplete callbacks call ViewButtons and
 * DestroyMe by name.
 */
using UnityEngine;

public class ExitMessage : MonoBehaviour
{
    public bool invert = false;
    public bool isViewButtons=false;
    private Vector3 initialPos=Vector3.zero, targetPos=Vector3.zero;
    private void Start()
    {
        isViewButtons = false;
        initialPos = this.transform.position + Vector3.up * (invert==false ?  768 : -768);
        targetPos = this.transform.position;
        // The position in the scene becomes the target, and the object starts off-screen.
        this.transform.position = initialPos;
        Appear();
    }

    public void Appear()
    {
        // ViewButtons and DestroyMe are private and reached only through these named callbacks, so
        // renaming them breaks the flow.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", 1.0f, "easetype", invert==false ?  iTween.EaseType.easeOutBack : iTween.EaseType.easeOutQuad, "oncomplete", "ViewButtons", "oncompletetarget", this.gameObject));
    }

    public void Disappear()
    {
        isViewButtons = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", initialPos, "time", 0.5f, "easetype", invert == false ? iTween.EaseType.easeInBack : iTween.EaseType.easeInQuad, "oncomplete", "DestroyMe", "oncompletetarget", this.gameObject));
    }

    private void ViewButtons()
    {
        isViewButtons = true;
    }

    private void DestroyMe()
    {
        Destroy(this.gameObject);
    }
}
