/*
 * Result screen for stage play. Start shows either the normal score objects or the training score
 * objects on both the win and lose panels; training uses a sprite picked by
 * TrainingSelectManager.menu. ResultStart labels the chosen panel with the stage number.
 * ScoreWrite places a score string into the win or lose score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageResult : Result
{
    [SerializeField]
    private GameObject score;
    [SerializeField]
    private GameObject losScore;

    [SerializeField]
    private GameObject trainingScore;
    [SerializeField]
    private GameObject losTrainingScore;

    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text losScoreText;

    [SerializeField]
    private Sprite[] trainingSprites;
    [SerializeField]
    private Image trainingImage;
    [SerializeField]
    private Image losTrainingImage;

    private Text activeText;

    // Use this for initialization
    void Start()
    {
        if (!StageMst.TrainingStageCheck)
        {
            score.SetActive(true);
            losScore.SetActive(true);
            trainingScore.SetActive(false);
            losTrainingScore.SetActive(false);
        }
        else
        {
            score.SetActive(false);
            losScore.SetActive(false);
            trainingScore.SetActive(true);
            losTrainingScore.SetActive(true);
            // The menu enum value indexes trainingSprites directly, so the array order must follow
            // the enum.
            trainingImage.sprite = trainingSprites[(int)TrainingSelectManager.menu];
            losTrainingImage.sprite = trainingSprites[(int)TrainingSelectManager.menu];
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void ResultStart(bool winIsPlayer, int setCount)
    {
        base.ResultStart(winIsPlayer, setCount);

        // label is assigned by the base ResultStart, so that call has to come first.
        label.text = "Stage " + StageMst.StageNumCheck.ToString();
    }

    //特殊スコア表示
    public void ScoreWrite(bool winIsPlayer, string score)
    {
        // activeText keeps whichever text was written last.
        if (winIsPlayer)
        {
            activeText = scoreText;
        }
        else
        {
            activeText = losScoreText;
        }
        activeText.text = score;
    }
}
