/*
 * Tracks the tutorial stages during a training match. Each frame, unless play is paused, the check
 * for the stage in TrainingGameController.TutorialNumber counts qualifying player shots. A shot
 * counts once while PlayerShot stays true, and the paired flag clears when PlayerShot goes false,
 * so one swing adds at most one. After three counts the next button turns orange. A skip advances
 * to the next stage, pausing play and opening its dialog, or, during a replay, returns to the
 * title. The static SendTutorialNumber records tutorial progress, can grant coins, and syncs the
 * user.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialCheck : MonoBehaviour {
	
	[SerializeField]
	private TrainingGameController trainingGameController;
	[SerializeField]
	private PlayerRacket player;
	/// <summary>
	/// When this is true, Awake applies TutorialSet with an offset of 1, and the next skip ends at
	/// the title instead of moving to the next stage.
	/// </summary>
	public static bool OnceTutorial = false;
	public static bool OnceTutorialEnd = false;

	public EnemyRacketTraining enemy;
	[SerializeField]
	private BallMove ball;

	/// <summary>
	///チュートリアルのカウント
	/// </summary>
	[SerializeField]
	private Text countText;
	[SerializeField]
	private GameObject clearUI;
	[SerializeField]
	private GameObject addCheckUI;
	[SerializeField]
	private Color nextTutorialDefaultColor = Color.white;
	[SerializeField]
	private Color nextTutorialOrangeColor = Color.white;
	[SerializeField]
	private Image nextTutorialButton;

	private bool skip = false;

	// ショットチュートリアル関連
	private int shotCount = 0;
	private bool shotCountAdd = false;

	// スピンチュートリアル関連
	private int spinCount = 0;
	private bool spinCountAdd = false;

	// ストップチュートリアル関連
	private int stopCount = 0;
	private bool stopCountAdd = false;

	// サーブチュートリアル関連
	private int serveCount = 0;
	private bool serveCountAdd = false;
	/// <summary>
	/// This is true only while TutorialSet finds the serve stage.
	/// </summary>
	public static bool ServeTutorial = false;

	// カットチュートリアル関連
	private int cutCount = 0;
	private bool cutCountAdd = false;
	private bool cutPowerCheck = false;

	private string[] tutorialGuideText = new string[] {
		"81", //ページ6
		"82", //ページ7
		"83", //ページ8
		"84", //ページ9
	};

	public string[] TutorialGuideText {
		get {
			return tutorialGuideText;
		}
	}

	private void Awake () {
		if (OnceTutorial == true) {
			// The offset of 1 makes TutorialSet match the current stage rather than the one after
			// it. For example, stage 4 sets ServeTutorial.
			TutorialSet (1);
		}
	}

	private void Start () {
		countText.text = "0/3";
		clearUI.SetActive (false);
	}

	private void Update () {
		if (trainingGameController.Pause == true) {
			return;
		}

		// The stage order is 0 shot, 1 spin, 2 cut, 3 stop, 4 serve. Any other value does nothing.
		switch (TrainingGameController.TutorialNumber) {
		case 0:
			TutorialShotCheck ();
			break;
		case 1:
			TutorialSpinCheck ();
			break;
		case 2:
			TutorialCutCheck ();
			break;
		case 3:
			TutorialStopCheck ();
			break;
		case 4:
			TutorialServeCheck ();
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// ショットチュートリアルを確認
	/// </summary>
	public void TutorialShotCheck () {
		bool playerShot = trainingGameController.PlayerShot;
		if (shotCountAdd == true && playerShot == false) {
			shotCountAdd = false;
		} else if (shotCountAdd == false && ball.noHit == false && playerShot == true) {
			shotCount++;
			shotCountAdd = true;
			StartCoroutine ("CountAddCheck");
		}

		// This waits for PlayerShot to fall before marking the stage done, so the orange colour
		// appears after the third swing ends.
		if (shotCount >= 3 && playerShot == false) {
			OverCountAction ();
		}

		if (skip == true) {
			NextTutorial ();
		}
	}

	/// <summary>
	/// スピンチュートリアルを確認
	/// </summary>
	public void TutorialSpinCheck() {
		bool playerShot = trainingGameController.PlayerShot;
		if (spinCountAdd == true && playerShot == false) {
			spinCountAdd = false;
		} else if (spinCountAdd == false && Mathf.Abs (ball.curvePower) > 0 && playerShot == true && ball.noHit == false) {
			spinCount++;
			spinCountAdd = true;
			StartCoroutine ("CountAddCheck");
		}
		
		if (spinCount >= 3 && playerShot == false) {
			OverCountAction ();
		}

		if (skip == true) {
			NextTutorial ();
		}
	}

	/// <summary>
	///ストップチュートリアルを確認
	/// </summary>
	public void TutorialStopCheck() {
		bool playerShot = trainingGameController.PlayerShot;
		if (stopCountAdd == true && playerShot == false) {
			stopCountAdd = false;
		} else if (stopCountAdd == false && ball.noHit == false && player.GetHitNumber == 3 && playerShot == true) {
			stopCount++;
			stopCountAdd = true;
			StartCoroutine ("CountAddCheck");
		}
		
		if (stopCount >= 3 && playerShot == false) {
			OverCountAction ();
		}

		if (skip == true) {
			NextTutorial ();
		}
	}

	/// <summary>
	///サーブチュートリアルを確認
	/// </summary>
	public void TutorialServeCheck() {
		bool playerShot = trainingGameController.PlayerShot;
		if (serveCountAdd == true && playerShot == false) {
			serveCountAdd = false;
		} else if (serveCountAdd == false && ball.noHit == false && playerShot == true) {
			serveCount++;
			serveCountAdd = true;
			StartCoroutine ("CountAddCheck");
		}
		
		if (serveCount >= 3 && playerShot == false) {
			OverCountAction ();
		}

		if (skip == true) {
			NextTutorial ();
		}
	}

	/// <summary>
	///カットチュートリアルを確認
	/// </summary>
	public void TutorialCutCheck() {
		// This latches once the ball's cut power has a nonzero x, and it is cleared when a shot
		// counts, so each count needs a fresh cut.
		if (cutPowerCheck == false) {
			if (ball.BoundCutPower.x != 0) {
				cutPowerCheck = true;
			}
		}
		bool playerShot = trainingGameController.PlayerShot;
		if (cutCountAdd == true && playerShot == false) {
			cutCountAdd = false;
		} else if (cutCountAdd == false && ball.noHit == false && cutPowerCheck == true && playerShot == true) {
			cutCount++;
			cutCountAdd = true;
			StartCoroutine ("CountAddCheck");
			cutPowerCheck = false;
		}
		
		if (cutCount >= 3 && playerShot == false) {
			OverCountAction ();
		}

		if (skip == true) {
			NextTutorial ();
		}
	}

	private void NextTutorial() {
		//ゲームクリア後のチュートリアル
		if (OnceTutorial == true) {
			skip = false;
			OnceTutorial = false;
			OnceTutorialEnd = true;
			SceneChange.FadeCanvasGroup (SceneName.Title.ToString());
			return;
		}

		// The order of these steps matters. TutorialSet reads TutorialNumber before it is
		// incremented, so it prepares the stage about to start. For example, leaving stage 3 sets
		// ServeTutorial for serve stage 4, and leaving stage 2 sets the enemy to AI 6 for stage 3.
		nextTutorialButton.gameObject.SetActive (false);
		nextTutorialButton.color = nextTutorialDefaultColor;
		TutorialSet ();
		trainingGameController.Pause = true;
		trainingGameController.serveInterval = true;
		TrainingGameController.TutorialNumber++;
		// skip is passed before it is cleared, so the coroutine keeps the value it was called
		// with.
		StartCoroutine (DialogActive (skip));
		skip = false;
	}

	/// <summary>
	///チュートリアルサーブならtrue設定
	/// </summary>
	private void TutorialSet(int plusNumber = 0) {
		if (TrainingGameController.TutorialNumber == 3 + plusNumber) {
			ServeTutorial = true;
		} else {
			if (TrainingGameController.TutorialNumber == 2 + plusNumber) {
				enemy.AINumber = 6;
				enemy.AISet (enemy.AINumber);
			}
			ServeTutorial = false;
		}
	}

	private void OverCountAction () {
		nextTutorialButton.color = nextTutorialOrangeColor;
	}

	public void TutorialNextSkip() {
		skip = true;
	}

	private IEnumerator DialogActive(bool skip) {
		if (skip == false) {
			yield return new WaitForSeconds (1f);
		} else {
			yield return null;
		}
		trainingGameController.TutorialDialogDisplay (TrainingGameController.TutorialNumber);
	}

	/// <summary>
	/// Shows the next button and the count tick; the tick hides again after half a second.
	/// </summary>
	private IEnumerator CountAddCheck() {
		nextTutorialButton.gameObject.SetActive (true);
		addCheckUI.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		addCheckUI.SetActive (false);
	}

	private IEnumerator ClearUIHide() {
		clearUI.SetActive (true);
		yield return new WaitForSeconds (1f);
		clearUI.SetActive (false);
	}

	/// <summary>
	/// The message text is built in English or Japanese, depending on Language.NowLanguage.
	/// </summary>
	private static void TutorialCoinAdd(int addNumber, GameObject activeObje, Text getText) {
		SaveData.CoinCount += addNumber;
		if (activeObje != null) {
			activeObje.SetActive(true);
		}
		if (getText != null) {
			string text;
			if (Language.NowLanguage == Language.LANGUAGE.English) {
				text = "I got " + addNumber + " coins";
			} else {
				text = addNumber + "コイン獲得しました";
			}
			getText.text = text;
		}
	}

	/// <summary>
	/// タッチした場所の番号を送信（以前チュートリアルでタッチした場所よりあとならば）
	/// </summary>
	/// <param name="tutorialNumber">Tutorial number.</param>
	public static void SendTutorialNumber(int tutorialNumber, bool coinAdd = false, int addNumber = 5, GameObject activeObje = null, Text getText = null) {
		// Progress only moves forward. A number at or below the saved one returns early, except
		// -1, which is always written.
		if (tutorialNumber != -1 && tutorialNumber <= SaveData.TutorialPlayNumber) {
			return;
		}
		if (coinAdd == true) {
			TutorialCoinAdd (addNumber, activeObje, getText);
		}
		// The number is saved and flushed with PlayerPrefs.Save before the upload. The upload is
		// only attempted when a generated ID exists.
		SaveData.TutorialPlayNumber = tutorialNumber;
		PlayerPrefs.Save ();
		Debug.Log (tutorialNumber + "番まで進めた");
		if (!string.IsNullOrEmpty (SaveData.GenerateId)) {
			JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send (null, null);
		}
	}
}
