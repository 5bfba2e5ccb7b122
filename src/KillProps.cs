/// <summary>
/// Reward, message and sound of one step of a defeat streak.
/// </summary>
[System.Serializable]
public class KillProps
{
    public int killMoney;
    public string killMessage;
    public int killSound;
}
