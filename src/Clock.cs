/*
 * Runs a mm:ss:fff game timer shown in this object's TextMesh, and skips Arcade mode. Update adds
 * frame time to currentTime only while the game state is Playing and writes it to the text. The
 * two properties and SaveTime read the time back by parsing that text, not from currentTime.
 * SaveTime stores it in total seconds in the GameSettings field for the current mode. Other
 * scripts reach the instance through the static current, which Start sets.
 */
using System;
using UnityEngine;

public class Clock : MonoBehaviour
{
    //singleton para poder acceder a gameTime
    public static Clock current;

    public float currentTime;
    TextMesh scoreTextMesh;

    /// <summary>
    /// Parses the shown text. "01:23:456" becomes "00:01:23.456", which is 83.456 s, so this
    /// returns 8345.6.
    /// </summary>
    public float HundredthOfSeconds
    {
        get {
            
            string gameTime = scoreTextMesh.text;
            int x = gameTime.LastIndexOf(':');
            gameTime = gameTime.Remove(x, 1).Insert(x, ".");

            // The "00:" prefix makes the minutes and seconds parse as the minutes and seconds of
            // an hh:mm:ss.fff value.
            TimeSpan interval = TimeSpan.Parse("00:" + gameTime);
            return (float)(interval.TotalMilliseconds / 10);
            
        }
    }

    public float Seconds
    {
        get
        {

            string gameTime = scoreTextMesh.text;
            int x = gameTime.LastIndexOf(':');
            gameTime = gameTime.Remove(x, 1).Insert(x, ".");

            TimeSpan interval = TimeSpan.Parse("00:" + gameTime);
            return (float)(interval.TotalSeconds);
            
        }
    }

    // Use this for initialization
    private void Start()
    {
        if (GameManager.current.mode == GameMode.Arcade)
        {
            // In Arcade mode current is never set, so code that reads Clock.current gets whatever
            // value it already held.
            Destroy(this.gameObject);
        }
        else
        {
            current = this;
            scoreTextMesh = transform.GetComponent(typeof(TextMesh)) as TextMesh;
            currentTime = 0;
        }
    }
	
    // Update is called once per frame
    private void Update()
    {
        if (GameManager.current.state == GameState.Playing)
        {
            currentTime += Time.deltaTime;
            TimeSpan interval = TimeSpan.FromSeconds(currentTime);
            // Seconds and milliseconds are padded to two and three digits, so the last ':' always
            // comes before the milliseconds. The parsers depend on this when they turn that colon
            // into a '.'.
            scoreTextMesh.text = string.Format("{0:00}:{1:00}:{2}", interval.Minutes, interval.Seconds, interval.Milliseconds.ToString("000").Substring(0, 3));
        }
    }

    //guarda la hora 
    public void SaveTime()
    {
        string gameTime = scoreTextMesh.text;
        int x = gameTime.LastIndexOf(':');
        gameTime = gameTime.Remove(x, 1).Insert(x, ".");

        TimeSpan interval = TimeSpan.Parse("00:" + gameTime);

        // Modes with no case here, Arcade among them, save nothing.
        switch (GameManager.current.mode)
        {
            case GameMode.CareerClasico:
                GameSettings.GameTimeCareer = (float)interval.TotalSeconds;
                break;
            case GameMode.CareerSeptiembre:
                GameSettings.GameTimeCareerSeptiembre = (float)interval.TotalSeconds;
                break;
            case GameMode.CareerZombie:
                GameSettings.GameTimeCareerZombie = (float)interval.TotalSeconds;
                break;
            case GameMode.CareerSummer:
                GameSettings.GameTimeCareerSummer = (float)interval.TotalSeconds;
                break;
            case GameMode.TimeAttack:
                GameSettings.GameTime_TimeAttack = (float)interval.TotalSeconds;
                break;
            default:
                break;
        }
    }

}
