using UnityEngine;

/// <summary>
/// The level's countdown, enabled by OKBtn / OK2Btn. Fails the level once when it runs out.
/// </summary>
public class timerscript : MonoBehaviour
{
    public float seconds;

    void Update()
    {
        seconds -= Time.deltaTime;
        if (seconds <= 0)
        {
            seconds = 0;
            enabled = false;
            GetComponent<GameStates>().LevelFail();
        }
    }
}
