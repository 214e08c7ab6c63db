using UnityEngine;

/// <summary>
/// The rectangle of a menu button that slides: Reset puts it off its place by offset and slides it
/// in, StartSlide slides it back out. Serializable so it is edited inline on the menus. Update moves
/// it, so call it from OnGUI while AnimationObject is true.
/// </summary>
[System.Serializable]
public class SlideGUI
{
    public Rect positionRect;                       // Where the button rests on screen.
    public Vector2 offset = new Vector2(-800, 0);   // Where it comes from and leaves to, from its resting place.
    public float time = 0.5f;                       // Seconds one slide takes.

    private Rect restRect;
    private bool hasRest = false;
    private Vector2 from, to;
    private float elapsedTime = 0;
    private bool animationObject = false;

    // True while the button moves.
    public bool AnimationObject
    {
        get { return animationObject; }
    }

    public void Reset()
    {
        Slide(offset, Vector2.zero);
    }

    public void StartSlide()
    {
        Slide(Vector2.zero, offset);
    }

    private void Slide(Vector2 fromOffset, Vector2 toOffset)
    {
        // The resting place is the rectangle as it was before the first slide.
        if (!hasRest)
        {
            restRect = positionRect;
            hasRest = true;
        }
        from = fromOffset;
        to = toOffset;
        elapsedTime = 0;
        animationObject = true;
        Move(0);
    }

    public void Update()
    {
        if (!animationObject)
            return;
        elapsedTime += Time.deltaTime;
        float t = Mathf.Clamp(elapsedTime / time, 0, 1);
        Move(t);
        if (t >= 1)
            animationObject = false;
    }

    private void Move(float t)
    {
        positionRect.x = restRect.x + Mathf.Lerp(from.x, to.x, t);
        positionRect.y = restRect.y + Mathf.Lerp(from.y, to.y, t);
    }
}
