/// <summary>
/// Holds four integer reward amounts: point, friend, jewel and buff.
/// </summary>
public class StageRewardInfo
{
    public int point;
    public int friend;
    public int jewel;
    public int buff;
}
