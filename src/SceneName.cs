/// <summary>
/// The scenes, by the names they are built under.
/// </summary>
public enum SceneName
{
    Title,
    Game,
    Training,
    TrainingSelect,
    StageSelect,
    LevelSelect,
    ChallengeSelect,
    Ranking,
    RacketSelect,
}
