/// <summary>
/// Values that the server sets.
/// </summary>
public static class ServerSave
{
    public static int ContinueCost { get; set; }
    public static int LifeMax { get; set; }
    public static int LifeRecoveryTime { get; set; }
    public static int RateDialogShowCount { get; set; }
    public static int RateDialogUse { get; set; }
    public static int TitleButtonSetNumber { get; set; }
    public static string StageNameJPN { get; set; }
    public static string StageNameEng { get; set; }
    public static string WorldTourNameJPN { get; set; }
    public static string WorldTourNameEng { get; set; }
}
