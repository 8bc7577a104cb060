/*
 * Runs the tutorial demo. When enabled, it picks a racket animation and camera position for
 * TutorialNumber, shows the demo UI and text, serves a ball one frame later and fades a camera
 * blur in. Awake switches the demo off outside the Tutorial menu and always passes the selected
 * menu on to TrainingGameController. Disable resets the player racket and starts BlurOff, which
 * fades the blur out, swaps to the play UI, sets Pause, resets the ball and deactivates this
 * object. NextDemoPlay refreshes the demo check and the caption for the current tutorial number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemoController : MonoBehaviour {

    [SerializeField]
    private PlayerRacket playerRacket;

    [SerializeField]
    private DemoPlayerRacket demoPlayerRacket;

    [SerializeField]
    private Blur cameraBlur;

    [SerializeField]
    private GameObject demoCamera;

    [SerializeField]
    private TrainingGameController trainingGameController;

    [SerializeField]
    private BallMove ball;

    [SerializeField]
    private DemoPlayText demoPlayText;

    [SerializeField]
    private GameObject demoUis;

    [SerializeField]
    private GameObject playDemoUis;

    [SerializeField]
    private GameObject nonPlayDemoUis;

    [SerializeField]
    private Animator playerAnimator;
    [SerializeField]
    private GameObject pauseButton;

    [SerializeField]
    private Text nextTutorialText;

    private void Awake() {

        //ラリー中にデモが表示されないようにする処理
        if(TrainingSelectManager.menu != TrainingGameController.TrainingMenu.Tutorial) {
            gameObject.SetActive(false);
            demoUis.SetActive(false);
            demoPlayText.gameObject.SetActive(false);
            cameraBlur.enabled = false;
        }
        // This line runs for every menu, so TrainingGameController receives the menu chosen in
        // TrainingSelectManager even when the demo is switched off.
        trainingGameController.menu = TrainingSelectManager.menu;
    }

    private void OnEnable() {
        // ここでラケットのアニメーションの再生するパターンを切り替える
        switch (TrainingGameController.TutorialNumber) {
            case 0:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_1";
                if (GameControllerBase.StageGame)
                    demoPlayerRacket.SetAnimatorName = "DemoRacket_1";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 1:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_2";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 2:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_5";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 3:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_3";
                demoCamera.transform.localPosition = new Vector3(0, 2f, -2.5f);
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 4:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_4";
                demoCamera.transform.localPosition = new Vector3(0, 1.6f, -2.3f);
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("145"));
                TutorialCheck.ServeTutorial = true;
                break;
            default:
                
                break;
        }

        // OnceTutorial, which TitleManager.TutorialSelectMove sets, replaces the step's text with
        // 145.
        if (TutorialCheck.OnceTutorial) {
            NextTutorialTextWrite(nextTutorialText, Localization.GetText("145"));
        }

        pauseButton.SetActive(false);

        // DemoStart waits one frame before serving, so the serve begins after the rest of this
        // OnEnable has run.
        StartCoroutine(DemoStart());
        trainingGameController.DemoCheck();
        trainingGameController.Pause = false;
        playerAnimator.enabled = true;
        playDemoUis.SetActive(true);
        nonPlayDemoUis.SetActive(false);

        gameObject.SetActive(true);
        demoUis.SetActive(true);
        demoPlayText.gameObject.SetActive(true);
        demoPlayText.DemoTextCheck(TrainingGameController.TutorialNumber);
        StartCoroutine(BlurOn());


    }

    IEnumerator BlurOn() {
       

        // The blur rises from 1 to 4 in steps of 0.5 every 0.03 s, which is six steps over about
        // 0.18 s.
        cameraBlur._iteration = 1;
        cameraBlur.enabled = true;

        while(cameraBlur._iteration < 4) {
            yield return new WaitForSeconds(0.03f);

            cameraBlur._iteration += 0.5f;

        }
    }

    public IEnumerator BlurOff() {
        // The blur drops by 0.5 every 0.03 s until it reaches 0; from 4 that takes eight steps,
        // about 0.24 s. Only then is the demo UI swapped for the play UI.
        while (cameraBlur._iteration > 0) {
            yield return new WaitForSeconds(0.03f);
            cameraBlur._iteration -= 0.5f;
        }

        cameraBlur.enabled = false;
        cameraBlur._iteration = 0;
        demoPlayText.gameObject.SetActive(false);
        playerAnimator.enabled = false;
        playDemoUis.SetActive(false);
        nonPlayDemoUis.SetActive(true);

        trainingGameController.Pause = true;
        ball.StartSet();

        // Deactivating this object stops other coroutines running on it, such as a BlurOn that has
        // not finished.
        gameObject.SetActive(false);

        if(GameControllerBase.StageGame) {
            pauseButton.SetActive(true);

        }
    }

    public void Disable() {
        // Both the transform and the stored NowRacketPosition are reset to the start position
        // before the fade-out begins.
        playerRacket.transform.position = playerRacket.startRacketPosition;
        playerRacket.NowRacketPosition = playerRacket.startRacketPosition;

        StartCoroutine(BlurOff());
    }

    private void NextTutorialTextWrite(Text text, string character) {

        // A missing text reference is allowed; the write is simply skipped.
        if (text == null)
            return;

        text.text = character;
    }

    private IEnumerator DemoStart() {

        yield return null;
        // ball.StartSet is passed to BallServeSet as a delegate.
        StartCoroutine(trainingGameController.BallServeSet(ball.StartSet));

    }

    public void NextDemoPlay() {
        // The animator stays off while DemoCheck and the caption update run, and is switched back
        // on afterwards.
        playerAnimator.enabled = false;

        trainingGameController.DemoCheck();
        demoPlayText.DemoTextCheck(TrainingGameController.TutorialNumber);

        playerAnimator.enabled = true;

        trainingGameController.serveInterval = false;
    }


}
