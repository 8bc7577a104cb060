/// <summary>
/// Values that the server sets, with the ones the game starts with.
/// </summary>
public static class ServerSave
{
    public static int ContinueCost { get; set; } = 10;
    public static int LifeMax { get; set; } = 5;
    // Seconds for one life to come back.
    public static int LifeRecoveryTime { get; set; } = 300;
    // Plays before the rate prompt shows; RateDialogUse 1 lets it show.
    public static int RateDialogShowCount { get; set; } = 5;
    public static int RateDialogUse { get; set; } = 1;
    // 1: world tour first, 2: CPU battle first, else the buttons' own order.
    public static int TitleButtonSetNumber { get; set; } = 0;
    public static string StageNameJPN { get; set; } = "ステージ";
    public static string StageNameEng { get; set; } = "Stage";
    public static string WorldTourNameJPN { get; set; } = "ワールドツアー";
    public static string WorldTourNameEng { get; set; } = "World Tour";
}
