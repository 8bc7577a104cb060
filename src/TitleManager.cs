/*
 * Drives the title screen. Awake registers the static Instance, then orders and labels the mode
 * buttons from ServerSave values. Start plays the title music, opens any pending dialogs (notice,
 * first-run tutorial, world-tour move, a rate check after half a second, tutorial selection),
 * shows or hides the debug UI, and clears static battle flags left by an earlier game. Button
 * handlers set static state for the next scene and start a fade to it. The debug methods edit
 * saved progress, currency, lives and rackets directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour {

    [SerializeField] private GameObject noticeDialog;
    [SerializeField] private SettingManager settingManager;


    /// <summary>
    /// Assigned in Awake, so the most recent title instance replaces any earlier one.
    /// </summary>
    public static TitleManager Instance = null;

    [SerializeField]
    private Image titleLogo;
    [SerializeField]
    private Text stageButtonText;

    [SerializeField]
    private Text worldTourButtonText;

    [SerializeField]
    private GameObject worldTourButton;

    [SerializeField]
    private GameObject cpuBattleButton;

    [SerializeField]
    private GameObject tutorialDealog;

    [SerializeField]
    private GameObject exitDialog;

    [SerializeField]
    private GameObject worldTourMoveDialog;

    [SerializeField]
    private GameObject tutorialSelectDialog;

    [SerializeField]
    private RateDialogTitle rateDialogTitle;

    [SerializeField]
    private GameObject playerRacketModel;

    [Header("-------------デバッグ用-------------")]
    [SerializeField]
    private GameObject debugUI;

    [SerializeField]
    private GameObject debugChengeUI;

    [SerializeField]
    private InputField stageOpenInput;

    /// <summary>
    /// When set, Start opens the notice dialog, sets CoinsFromPoints to 1 and clears the flag, so
    /// the notice appears only once.
    /// </summary>
    public static bool Notice;

    void Awake() {
        Instance = this;

        SelectButtonSet();
        
    }

    public void SelectButtonSet() {
        //ボタンの階層設定
        ButtonHierarchyChenge();
        //シーン移動ボタンの名称設定
        ButtonTextChenge();
    }

    void Start() {
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());

        if(Notice) {
            noticeDialog.SetActive(true);
            SaveData.CoinsFromPoints = 1;
            Notice = false;
        }

        if (GameControllerBase.IsDebug) {
            debugUI.SetActive(true);
            debugChengeUI.SetActive(true);
        } else {
            debugUI.SetActive(false);
            debugChengeUI.SetActive(false);
        }

        //戦闘の設定をリセット
        BattleSetReset();

        // LanguageCheck runs ButtonTextChenge again, so the button labels are written both in
        // Awake and here.
        LanguageCheck(Language.NowLanguage);

        // TutorialPlay stays 0 until the tutorial is marked done, for example by TutorialSkip
        // setting it to 1.
        if(SaveData.TutorialPlay == 0) {
            tutorialDealog.SetActive(true);
            TutorialCheck.SendTutorialNumber(0, false, 5);
        }

        // The world-tour dialog appears only once the tutorial flag is 1, and WorldTourMove is
        // reset so the dialog shows only once.
        if(SaveData.TutorialPlay == 1 && SaveData.WorldTourMove == 1) {
            Debug.Log("表示");
            worldTourMoveDialog.SetActive(true);
            SaveData.WorldTourMove = 0;
        }

        StartCoroutine(DialogRoutine());

        int number = SaveData.PlayerSelectRacket;
        RacketModelManager.Instance.RacketModelSet(number, playerRacketModel);

        // OnceTutorialEnd is cleared as it is read, so the settings panel and tutorial selection
        // open once each time the flag is set.
        if(TutorialCheck.OnceTutorialEnd) {
            TutorialCheck.OnceTutorialEnd = false;
            settingManager.gameObject.SetActive(true);
            tutorialSelectDialog.SetActive(true);
        }
    }

    void Update() {

        // Escape toggles the exit dialog; Unity also reports the Android back button as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            exitDialog.gameObject.SetActive(!exitDialog.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// 戦闘の設定をリセット
    /// </summary>
    private void BattleSetReset() {

        // Clears the static match, stage, training, level-select, gimmick and serve-tutorial flags
        // a previous scene may have left set. StageSelectNode.BattleStartButton sets several of
        // them again.
        EnemyRacket.aiNumberSet = false;

        GameControllerBase.firstChenge = false;
        GameControllerBase.StageGame = false;
        StageMst.TrainingStageCheck = false;
        GameControllerBase.LevelSelectGame = false;
        PlayGameController.GimmickGame = false;

        TutorialCheck.ServeTutorial = false;
    }


    /// <summary>
    /// ボタンのテキスト変更
    /// </summary>
    private void ButtonTextChenge() {

        // Any language other than Japanese uses the English names.
        if(Language.NowLanguage == Language.LANGUAGE.Japanese) {
            stageButtonText.text = ServerSave.StageNameJPN;
            worldTourButtonText.text = ServerSave.WorldTourNameJPN;
        } else {
            stageButtonText.text = ServerSave.StageNameEng;
            worldTourButtonText.text = ServerSave.WorldTourNameEng;
        }

    }

    /// <summary>
    /// ボタンの捜査が行われやすいようにするため特定のボタンを一番上に持ってくる
    /// </summary>
    private void ButtonHierarchyChenge() {
        // A value of 1 moves the world-tour button to the top of its parent and 2 moves the CPU
        // battle button there; any other value keeps the scene order.
        int firstButton = ServerSave.TitleButtonSetNumber;

        if (firstButton == 1) {
            worldTourButton.transform.SetSiblingIndex(0);
        }else if(firstButton == 2) {
            cpuBattleButton.transform.SetSiblingIndex(0);
        }

    }

    public void GameButton() {
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void StageSelectButton() {
        SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());
    }

    public void RankingButton() {
        SceneChange.FadeCanvasGroup(SceneName.Ranking.ToString());
    }

    public void TrainingButton() {
        SceneChange.FadeCanvasGroup(SceneName.TrainingSelect.ToString());
    }

    public void ChallengeSelectButton() {
        SceneChange.FadeCanvasGroup(SceneName.ChallengeSelect.ToString());
    }

    public void RacketSelectButton() {
        // Records the title as the scene to go back to from racket selection.
        RacketSelectManager.BackSceneSet(SceneName.Title);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    public void LevelSelectButton() {
        SceneChange.FadeCanvasGroup(SceneName.LevelSelect.ToString());
    }

    public void TutorialMove() {
        // The full tutorial starts at step 0. TutorialSelectMove starts at a chosen step and also
        // sets OnceTutorial, which makes DemoController show text 145.
        TrainingGameController.TutorialNumber = 0;
        TrainingSelectManager.menu = TrainingGameController.TrainingMenu.Tutorial;
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }

    public void TutorialSelectMove(int number) {
        TrainingGameController.TutorialNumber = number;
        TutorialCheck.OnceTutorial = true;
        TrainingSelectManager.menu = TrainingGameController.TrainingMenu.Tutorial;
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }

    public void TutorialSkip() {
        // Marks the tutorial as done, so Start no longer opens the first-run dialog.
        SaveData.TutorialPlay = 1;
        TutorialCheck.SendTutorialNumber(-1, false, 5);
    }

    /// <summary>
    /// 言語変更
    /// </summary>
    public void LanguageChenge(int number) {
        // The settings manager receives the new language first; after that the logo size and
        // button labels are refreshed.
        settingManager.LanguageChenge(number);
        LanguageCheck((Language.LANGUAGE)number);
    }

    /// <summary>
    /// 言語設定に応じてタイトル読み替えと文字切り替え
    /// </summary>
    private void LanguageCheck(Language.LANGUAGE language) {
        // SetNativeSize resizes the logo to the native size of its current sprite.
        titleLogo.SetNativeSize();
        //シーン移動ボタンの名称設定
        ButtonTextChenge();
    }


    IEnumerator DialogRoutine() {

        // The rate check runs half a second after Start.
        yield return new WaitForSeconds(0.5f);

        rateDialogTitle.RateCheck();

    }

    //ここからデバッグ用メソッド

    public void RacketDelete() {
        SaveData.PlayerSelectRacket = 0;
        SaveData.PlayerRacketParameterDestroy();
        Debug.Log("ラケット全削除");
    }
    public void AllReset() {

        // The generated ID is read before DeleteAll and then written back to both the user and the
        // save data, so a full reset keeps the same ID.
        string saveID = SaveData.GenerateId;
 
        PlayerPrefs.DeleteAll();
        MainManager.User.GenerateId = saveID;
        SaveData.GenerateId = saveID;
        PlayerPrefs.Save();
        int number;
        // RacketIns returns a racket index through number; that entry then fills the static
        // RacketData fields and the title's racket model.
        RacketModelManager.Instance.RacketIns(out number);

        RacketData.id = RacketData.racketModlData[number].racketID;
        RacketData.name = RacketData.racketModlData[number].name;
        RacketData.nameEng = RacketData.racketModlData[number].nameEng;
        RacketData.powerRank = RacketData.racketModlData[number].power;
        RacketData.spinRank = RacketData.racketModlData[number].spin;
        RacketData.staminaRank = RacketData.racketModlData[number].stamina;
        RacketData.controlRank = RacketData.racketModlData[number].control;

        RacketModelManager.Instance.RacketModelSet(number, playerRacketModel);

        Language.SetLanguage();


    }

    public void AllRacketOpen() {

        for(int i = 0; i < RacketData.racketModlData.Length; i++) {
            // Only rackets whose getType is 0 are unlocked.
            if(RacketData.racketModlData[i].getType == 0) {
                SaveData.RacketOpenRecord(RacketData.racketModlData[i].racketID, 1);
                Debug.Log("ラケット開放!");
            }
        }
        
        

    }

    public void RankingTop() {
        // Sets the player's ranking number to the number of AI entries.
        SaveData.PlayerRankingNumber = EnemyAI.aiPara.Count;
    }


    public void CoinAdd() {
        SaveData.CoinCount += 1000;
    }
    public void PointAdd() {
        SaveData.PointCount += 1000;
    }

    public void LifeAdd() {
        LifeManager.LifeAdd(1);
    }

    public void LifeNon() {
        // Spends as many lives as SaveData.LifeCount currently holds.
        LifeManager.UseLife(SaveData.LifeCount);
    }

    public void CurrencyReset() {
        SaveData.CoinCount = 0;

        SaveData.PointCount = 0;

    }

    public void DebugChenge() {
        // Only debugUI follows this toggle; debugChengeUI keeps its state until the next Start.
        GameControllerBase.IsDebug = !GameControllerBase.IsDebug;
        Debug.Log(GameControllerBase.IsDebug);
        debugUI.SetActive(GameControllerBase.IsDebug);
    }

    public void GlobeMove() {
        SceneChange.FadeCanvasGroup("TestRacketSelect");
    }

    public void PlaneCheckMove() {
        SceneChange.FadeCanvasGroup("PlaneCheck");
    }

    public void StageOpen() {
        int lastStageID = 0;

        // Marks the first N stages in stageMsts as cleared, with N read from the input field and
        // capped at the list length. int.Parse runs on every pass and throws on text that is not a
        // number. For input 3, entries 0 to 2 are recorded and lastStageID becomes the third
        // entry's ID.
        for (int i = 0; i < StageSelectManager.stageMsts.Length && i < int.Parse(stageOpenInput.text); i++) {
            SaveData.StageClearRecord(StageSelectManager.stageMsts[i].stageID, 1);
            lastStageID = StageSelectManager.stageMsts[i].stageID;
        }


        // lastStageID is the last stage ID cleared, and MaxClearStage only ever increases here. An
        // input of 0 or less leaves it at 0.
        if (SaveData.MaxClearStage < lastStageID) {
            SaveData.MaxClearStage = lastStageID;
        }
    }



}
