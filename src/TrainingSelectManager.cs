/*
 * Drives the training select screen. The page controller's page picks the drill, three toggles
 * pick the level, and PlayCheck shows that pair's point cost and whether the player can afford it.
 * LevelSelectButton spends the points, writes the chosen drill, level, cost and an ID into static
 * fields on TrainingGameController, and fades to the training scene. The first visit with no plays
 * also opens the tutorial dialog once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// トレーニングモードのセレクトシーン
/// </summary>
public class TrainingSelectManager : MonoBehaviour {

	[SerializeField]
	private GameObject trainingTutorialDialog;

	/// <summary>
	/// This is static, so the choice survives the scene load. TrainingSelectNode writes it too.
	/// </summary>
	public static TrainingGameController.TrainingMenu menu = TrainingGameController.TrainingMenu.Spin;

	private int menuCount;

	[SerializeField]
	private PageController pageController;

	public int selectNumber = 0;

	/// <summary>
	///　The select level.
	/// 0 = Easy, 1 = Normal, 2 = Hard.
	/// </summary>
	private int selectLevel = 0;

	/// <summary>
	/// Rows are drills (selectNumber) and columns are levels (selectLevel). Only four rows exist,
	/// so the page must stay below four.
	/// </summary>
	private int[][] TrainingCost = new int[][] {
		new int[]{10, 20, 50},
		new int[]{10, 20, 50},
		new int[]{10, 20, 50},
		new int[]{10, 20, 50},
	};

	[SerializeField]
	private Toggle easyToggle;
	[SerializeField]
	private Toggle normalToggle;
	[SerializeField]
	private Toggle hardToggle;

	[SerializeField]
	private GameObject coinNotEnoughDialog;

	[SerializeField]
	private Text usePointText;
	[SerializeField]
	private Image startButtonImage;

	[SerializeField]
	private GameObject notPointEnough;

	private int nowPoint = 0;

	private void Start() {
		if (SaveData.TrainingPlayCount == 0 && SaveData.FirstTraining == 0 && trainingTutorialDialog != null) {
			trainingTutorialDialog.SetActive (true);
			SaveData.FirstTraining = 1;
		}
		menuCount = System.Enum.GetValues (typeof(TrainingGameController.TrainingMenu)).Length;
		nowPoint = SaveData.PointCount;
	}

	private void Update () {
		// Only a rise above the last seen total triggers PlayCheck, so the display is refreshed
		// when points are gained while the screen is open.
		if (SaveData.PointCount > nowPoint) {
			PlayCheck ();
			nowPoint = SaveData.PointCount;
		}
		// This is read each frame, so a page change shows up at the next PlayCheck, not
		// immediately.
		selectNumber = pageController.GetPage;
	}

	/// <summary>
	/// トレーニングのレベル選択画面を表示した時に呼ばれる
	/// </summary>
	public void LevelCheckButton() {
		selectLevel = 0;
		easyToggle.isOn = true;
		normalToggle.isOn = false;
		hardToggle.isOn = false;
	}

	public void LevelEasy () {
		// Toggle events fire when a toggle turns on and when it turns off. The level only changes
		// when this toggle turned on, but the cost is refreshed either way.
		if (easyToggle.isOn) {
			selectLevel = 0;
			Debug.Log ("easyChenge");
		}
		PlayCheck ();
	}

	public void LevelNormal () {
		if (normalToggle.isOn) {
			selectLevel = 1;
			Debug.Log ("normalChenge");
		}
		PlayCheck ();
	}

	public void LevelHard () {
		if (hardToggle.isOn) {
			selectLevel = 2;
			Debug.Log ("hardChenge");
		}
		PlayCheck ();
	}

	/// <summary>
	/// プレイに必要なポイントがあるか確認、必要ポイントを表示する
	/// </summary>
	private void PlayCheck() {
		usePointText.text = TrainingCost [selectNumber] [selectLevel].ToString ();
		// This greys the button and shows the notice; LevelSelectButton checks the points again.
		if (SaveData.PointCount < TrainingCost [selectNumber] [selectLevel]) {
			startButtonImage.color = new Color (0.7f, 0.7f, 0.7f, 1f);
			notPointEnough.SetActive (true);
		} else {
			startButtonImage.color = Color.white;
			notPointEnough.SetActive (false);
		}
	}

	/// <summary>
	///　トレーニング選択後に決定
	/// </summary>
	public void LevelSelectButton() {
		int cost = TrainingCost [selectNumber] [selectLevel];
		// In debug mode play is allowed without enough points, which then stop at zero.
		if (SaveData.PointCount < cost && !GameControllerBase.IsDebug) {
			coinNotEnoughDialog.SetActive (true);
			return;
		}
		SaveData.PointCount = Mathf.Max (0, SaveData.PointCount - cost);

		menu = (TrainingGameController.TrainingMenu)selectNumber;
		TrainingGameController.trainingLevel = selectLevel;
		TrainingGameController.trainingCost = cost;
		// There are three IDs per drill, starting at 1. For example, drill 2 at level 1 gives
		// 2*3+1+1 = 8.
		TrainingGameController.sendTrainingID = selectNumber * 3 + selectLevel + 1;
		SaveData.TrainingPlayCount++;
		SceneChange.FadeCanvasGroup (SceneName.Training.ToString());
	}

	public void TitleButton() {
		SceneChange.FadeCanvasGroup (SceneName.Title.ToString ());
	}

	public void RacketSelectButton() {
		RacketSelectManager.BackSceneSet (SceneName.TrainingSelect);
		SceneChange.FadeCanvasGroup (SceneName.RacketSelect.ToString());
	}
}
