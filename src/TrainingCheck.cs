/*
 * Runs scoring for the training drills. It spawns targets for the break, sniping and spin drills,
 * counts clears in scoreCount and counts rallies. When the drill finishes it compares the score
 * with TrainingGameController.ClearCount and fills in the result dialog. Each Next...Set call adds
 * one point, sends the new count to the controller, and spawns the next target unless GameEndCheck
 * has already latched endCheck.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrainingCheck : MonoBehaviour {

	[SerializeField]
	private TrainingGameController trainingGameController;
	[SerializeField]
	private EnemyRacketTraining enemy;
	[SerializeField]
	private BallMove ball;
	[SerializeField]
	private PlayerRacket player;

	/// <summary>
	/// GameEndCheck sets this to true once it sees GameControllerBase.gameEnd. It is never reset
	/// here, so no further targets spawn on this object.
	/// </summary>
	private bool endCheck = false;

	/// <summary>
	/// The score count
	/// </summary>
	public int scoreCount = 0;

	[SerializeField, Space(10)]
	private BreakObje breakObjePre;
	[SerializeField, Space(10)]
	private SnipeingObje snipeingObje;
	[SerializeField, Space(10)]
	private SpinCheckObje spinCheckObje;

	[System.NonSerialized]
	public int aimNumber;

	public int rallyCount = 0;

	[SerializeField, Space(10)]
	private StageResult resultDialog;
	[SerializeField]
	private int[] breakClearScore = new int[] {
		10, 8, 5
	};

	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private Text powerUpText;
	[SerializeField]
	private Text spinUpText;
	[SerializeField]
	private Text staminaUpText;
	[SerializeField]
	private Text controlUpText;
	[SerializeField]
	private float[] breakAddScore = new float[] {
		0.5f, 1f, 1.5f
	};
	[SerializeField]
	public int[] breakTime = new int[] {
		30, 25, 20
	};
	public int[] BreakeClearScore {
		get {
			return breakClearScore;
		}
	}
	public float slowTimeScale = 0.1f;

	[SerializeField]
	private int[] snipeingClearScore = new int[] {
		10, 8, 5
	};
	public int[] SnipeingClearScore {
		get {
			return snipeingClearScore;
		}
	}
	[SerializeField]
	private float[] snipeingAddScore = new float[] {
		0.5f, 1f, 1.5f
	};
	[SerializeField]
	public int[] snipeingTime = new int[] {
		30, 25, 20
	};

	[SerializeField]
	private int[] spinClearScore = new int[] {
		10, 8, 5
	};
	public int[] SpinClearScore {
		get {
			return spinClearScore;
		}
	}
	[SerializeField]
	private float[] spinAddScore = new float[] {
		0.5f, 1f, 1.5f
	};
	[SerializeField]
	public int[] spinTime = new int[] {
		30, 25, 20
	};

	[SerializeField, Space(10)]
	private int[] rallyClearScore = new int[] {
		10, 8, 5
	};
	public int[] RallyClearScore {
		get {
			return rallyClearScore;
		}
	}
	[SerializeField]
	private float[] rallyAddScore = new float[] {
		0.5f, 1f, 1.5f
	};
	[SerializeField]
	public int[] rallyTime = new int[] {
		30, 25, 20
	};

	[SerializeField, Header("Break UI")]
	private string breakScoreGuide = string.Empty;

	[SerializeField, Header("Snipeing UI")]
	private string snipeingScoreGuide = string.Empty;

	[SerializeField, Header("Spin UI")]
	private string spinScoreGuide = string.Empty;

	[SerializeField, Header("Rally UI")]
	private string rallyScoreGuide = string.Empty;

	void Start () {
		
	}

	/// <summary>
	/// The score is counted before the end check, so a clear that lands as the game ends still
	/// counts. The 0.3 s wait delays the next target.
	/// </summary>
	public IEnumerator NextBreakObjeSet() {
		scoreCount++;
		trainingGameController.ClearCountAdd(scoreCount);
		trainingGameController.sendScore = scoreCount;
		if (endCheck == true) {
			yield break;
		}
		yield return new WaitForSeconds(0.3f);
		BreakObjeSet();
	}

	public void BreakObjeSet() {
		// Each target is a new instance. One spawn point is picked at random from the prefab's
		// SetPositions, so that array must not be empty.
		BreakObje outObje = Instantiate (breakObjePre);
		outObje.gameControllerBase = trainingGameController;
		outObje.ballTrail = ball.GetComponent<TrailRenderer>();
		outObje.player = player;
		int number = Random.Range (0, outObje.SetPositions.Length);
		outObje.transform.position = outObje.SetPositions [number];
		outObje.check = this;
	}

	/// <summary>
	/// Works like NextBreakObjeSet but without the delay, so it is a plain method rather than a
	/// coroutine.
	/// </summary>
	public void NextSnipeingObjeSet() {
		scoreCount++;
		trainingGameController.ClearCountAdd(scoreCount);
		trainingGameController.sendScore = scoreCount;
		if (endCheck == true) {
			return;
		}
		SnipeingObjeSet ();
	}

	public void SnipeingObjeSet() {
		SnipeingObje outObje = Instantiate (snipeingObje);
		outObje.SnipeingSet (trainingGameController);
		outObje.check = this;
		outObje.ball = ball;
	}

	public IEnumerator NextSpinCheckSet() {
		scoreCount++;
		trainingGameController.ClearCountAdd(scoreCount);
		trainingGameController.sendScore = scoreCount;
		if (endCheck == true) {
			yield break;
		}
		yield return new WaitForSeconds (0.3f);
		SpinCheckSet ();
	}

	public void SpinCheckSet() {
		// Aims 0 and 1 both map to root 0, and any higher aim maps to aim minus one. For example,
		// aim 3 gives root 2, the last of SpinCheckObje's three positions.
		aimNumber = Random.Range (0, enemy.spinAimPositions.Length);
		int rootNumber = 0;
		if (aimNumber > 1) {
			rootNumber = aimNumber - 1;
		}
		SpinCheckObje spinObje = Instantiate (spinCheckObje);
		spinObje.SpinObjeSet(rootNumber, this, trainingGameController);
	}

	/// <summary>
	/// This only raises the controller's clear count while the rally exceeds scoreCount. For
	/// example, with scoreCount 4, rallies 1 to 4 send nothing and rally 5 sends 5.
	/// </summary>
	public void RallyCount() {
		rallyCount++;
		if (rallyCount > scoreCount) {
			trainingGameController.ClearCountAdd(rallyCount);
		}
	}

	/// <summary>
	/// Once the game has ended, the action runs on this call and every later one. Before the end,
	/// or with no action, the method returns without doing anything.
	/// </summary>
	public void GameEndCheck(System.Action action = null) {
		if(GameControllerBase.gameEnd == true) {
			endCheck = true;
		}
		if (endCheck == false || action == null) {
			return;
		}
		action ();
	}

	public bool Result(TrainingGameController.TrainingMenu menu) {
		bool clearCheck = false;
		// The drill is cleared when the score reaches the threshold. For example, 8 against a
		// ClearCount of 8 shows "8/8" and clears.
		if (scoreCount >= TrainingGameController.ClearCount) {
			clearCheck = true;
		}
		resultDialog.ScoreWrite (clearCheck, scoreCount.ToString () + "/" + TrainingGameController.ClearCount);
		trainingGameController.ClearCheck(clearCheck);
		return clearCheck;
	}

	public void ResultDialogActive(bool clear) {
		resultDialog.gameObject.SetActive (true);
		resultDialog.ResultStart (clear, 0);
	}
}
