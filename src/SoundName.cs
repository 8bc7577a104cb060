/// <summary>
/// The names of the music and sound effects.
/// </summary>
public static class SoundName
{
    public enum Bgm
    {
        BGM_Title,
        BGM_GameNormal,
        BGM_GameTraining,
    }

    public enum Se
    {
        SE_AreaBound,
        SE_Bound,
        SE_Break,
        SE_EnemyPoint,
        SE_PlayerPoint,
        SE_RacketHit,
        SE_RacketHitSmash,
    }
}
