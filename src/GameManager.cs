/// <summary>
/// Choices that outlive scene loads: Mode from ModeSelection and Controls from the steering buttons.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();

    public int Mode;
    public int Controls;
}
