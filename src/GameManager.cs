using UnityEngine;

/// <summary>
/// Outlives scene loads: holds the chosen Mode and Controls, and runs the ad waits a load would stop.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static readonly GameManager Instance = new GameObject("GameManager").AddComponent<GameManager>();

    static GameManager() { DontDestroyOnLoad(Instance.gameObject); }

    public int Mode;
    public int Controls;
}
