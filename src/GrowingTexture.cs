using UnityEngine;

/// <summary>
/// Serializable so it is edited inline on GameHUD. Update draws with GUI.DrawTexture, so call it
/// only from OnGUI.
/// </summary>
[System.Serializable]
public class GrowingTexture
{
    public Texture textureEng;
    public Texture textureSpan;
    Texture texture;
    public Vector2 center = Vector2.zero;		// The center of the texture.
    public float minScale = 0.25f;
    public float maxScale = 1.0f;
    public float aninationTime = 1.0f;
    public float holdTime = 0.5f;
    public bool loop;

    private float holdElapsedTime = 0;
    private float elapsedTime = 0;
    private bool isFinal = false;
    // OnGUI calls Update for layout and for repaint each frame; only the first call of a frame,
    // told by Time.time, adds the frame's time.
    private float lastTime = -1;


    // Informa si la animación terminó
    public bool Ended
    {
        get { return isFinal; }
    }

    //resetea los contadores de tiempo
    public void Reset()
    {
        elapsedTime = 0;
        holdElapsedTime = 0;
        isFinal = false;
    }

    public void Update()
    {
        // The texture is chosen on every call, so it follows the system language.
        if (Application.systemLanguage == SystemLanguage.Spanish)
            texture = textureSpan;
        else texture = textureEng;
       
        float currentScale = minScale;
        float deltaTime = (Time.time != lastTime) ? Time.deltaTime : 0;
        lastTime = Time.time;

        // Grows over the first half of aninationTime, holds at full scale for holdTime, then
        // shrinks over the second half. With 1 s and 0.5 s that is grow 0.5 s, hold 0.5 s, shrink
        // 0.5 s.
        if (elapsedTime < aninationTime / 2f)             //incremento de escala
        {
            float t = elapsedTime / (aninationTime / 2f);

            currentScale = Mathf.Lerp(minScale, maxScale, t);
            elapsedTime += deltaTime;
        }
        else if (holdElapsedTime < holdTime)              //retencion en escala máxima
        {
            holdElapsedTime += deltaTime;
            currentScale = maxScale;
        }
        else if (elapsedTime > aninationTime / 2f && elapsedTime < aninationTime)              //decremento de escala
        {
            // t goes from 0 to 1 over the second half: 0.75 s of a 1 s animation gives 0.5.
            float t = elapsedTime / (aninationTime / 2f) - 1;

            currentScale = Mathf.Lerp(maxScale, minScale, t);
            elapsedTime += deltaTime;
        }
        else if (loop)      //si se repite el ciclo, resetea contadores
        {
            Reset();
        }
        else
        {
            // Stays ended until Reset; later calls draw at minScale.
            isFinal = true;
        }


        // Always centred on the screen; the center field is overwritten on every call.
        center.x = Screen.width * 0.5f;
        center.y = Screen.height * 0.5f;
        Vector2 size = new Vector2(texture.width * currentScale, texture.height * currentScale);

        // Same size tiers as the survey button: 60% below 800 px wide, 80% up to 1024, full size
        // above.
        if (Screen.width < 800)
        {
            size *= 0.6f;
        }
        else if (Screen.width <= 1024)
        {
            size *= 0.8f;
        }
        else
        {
            size *= 1.0f;
        }
        Vector2 pos = center - (size / 2.0f);
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), texture);
       
    }
}
