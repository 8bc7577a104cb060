/*
 * Keeps score for a match played in sets and routes its outcome. SetChenge is called once per
 * point with the side that scored. It updates the scores and labels, tracks deuce and closes a set
 * on a two-point lead. Once either side has a majority of setCount sets, it sends the match to the
 * win or lose handling. Start picks the result dialog by game mode, and the win and lose paths
 * fill its per-set rows. In stage games a first loss instead pauses on a continue dialog, and a
 * win records stage clears or ranking progress, which can unlock a racket.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PointManager : MonoBehaviour
{
	[SerializeField]
	GameObject coinShop;

	[SerializeField]
	Text needCoinText;

	[SerializeField]
	int winSetPoint = 11;

	public int WinSetPoint
	{
		get => winSetPoint;
		set => winSetPoint = value;
	}

	[SerializeField]
	PlayGameController gameController;

	/// <summary>
	/// A side needs setCount / 2 + 1 sets to win the match under integer division, so 3 needs 2, 5
	/// needs 3 and 4 needs 3.
	/// </summary>
	[SerializeField]
	int setCount;

	public int SetCount
	{
		get => setCount;
		set => setCount = value;
	}

	/// <summary>
	/// True while both sides have at least winSetPoint - 1 points and are within one point of each
	/// other.
	/// </summary>
	bool deuce;
	public bool Deuce
	{
		get => deuce;
	}

	[SerializeField]
	int playerScore;
	[SerializeField]
	int enemyScore;

	/// <summary>
	/// One entry per finished set, true when the player won it; playerPointList and enemyPointList
	/// hold that set's final scores at the same index.
	/// </summary>
	public List<bool> setCountList = new List<bool>();

	public List<int> playerPointList = new List<int>();
	public List<int> enemyPointList = new List<int>();

	[NonSerialized]
	public bool setEnd;
	[NonSerialized]
	public bool winPlayer;

	[SerializeField]
	Text playerSetCount;
	[SerializeField]
	Text enemySetCount;

	[SerializeField]
	Text playerScoreText;
	[SerializeField]
	Text enemyScoreText;

	[SerializeField]
	WorldTourResult resultUIDialog;

	[SerializeField]
	StageResult stageResultUiDialog;

	[SerializeField]
	CPUBattleResult levelSetResultUiDialog;

	/// <summary>
	/// Start must run before WinResult or LoseResult, which both read this dialog.
	/// </summary>
	Result result;

	[SerializeField]
	Color winColor = Color.white;

	[SerializeField]
	Color losColor = Color.white;

	[SerializeField]
	Judge judge;

	[SerializeField]
	GameObject continueDialog;

	[SerializeField]
	InputField setCountInputField;

	void Start()
	{
		if (GameControllerBase.IsDebug && setCountInputField != null)
			setCountInputField.text = setCount.ToString();

		playerSetCount.text = "0";
		enemySetCount.text = "0";

		playerScoreText.text = playerScore.ToString();
		enemyScoreText.text = enemyScore.ToString();

		// The world tour dialog is the default; stage mode is checked before level select.
		result = resultUIDialog;
		if(GameControllerBase.StageGame)
		{
			result = stageResultUiDialog;
		}
		else if(GameControllerBase.LevelSelectGame)
		{
			result = levelSetResultUiDialog;
		}
	}

	/// <summary>
	/// Returns true when this point ended a set. The point's scorer is the only side that can close
	/// the set here.
	/// </summary>
	public bool SetChenge(bool isPlayer)
	{
		setEnd = false;
		int myScoreCount = 0;
		int opponentScoreCount = 0;

		if (isPlayer)
		{
			playerScore++;
			myScoreCount = playerScore;
			opponentScoreCount = enemyScore;
			playerScoreText.text = playerScore.ToString();
			SoundManager.PlaySe(SoundName.Se.SE_PlayerPoint.ToString());
		}
		else
		{
			enemyScore++;
			myScoreCount = enemyScore;
			opponentScoreCount = playerScore;
			enemyScoreText.text = enemyScore.ToString();
			SoundManager.PlaySe(SoundName.Se.SE_EnemyPoint.ToString());
		}

		// With winSetPoint 11, a score of 10-10 sets deuce and starts the judge's deuce coroutine.
		// A score of 11-10 keeps deuce true without starting the coroutine again.
		if (myScoreCount >= winSetPoint - 1 && opponentScoreCount >= winSetPoint - 1 && Mathf.Abs(myScoreCount - opponentScoreCount) < 2)
		{
			if((myScoreCount - opponentScoreCount) == 0)
			{
				Judge.DeuseFlag = true;
				StartCoroutine(judge.DeuseJudge());
			}

			deuce = true;
		}
			
		else
		{
			deuce = false;
		}

		// With 11 points needed, 11-9 ends the set, 11-10 does not, and 12-10 does.
		if (myScoreCount >= winSetPoint && Mathf.Abs(myScoreCount - opponentScoreCount) >= 2)
		{
			setEnd = true;
			if (isPlayer)
				setCountList.Add(true);
			else
				setCountList.Add(false);

			playerPointList.Add(playerScore);
			enemyPointList.Add(enemyScore);

			gameController.ScoreCheck(playerScore + " - " + enemyScore);

			// The set tallies are recounted from the list on each set end, not kept in separate
			// counters.
			int playerCount = 0;
			int enemyCount = 0;
			for (int i = 0; i < setCountList.Count; i++)
			{
				if (setCountList[i])
					playerCount++;
				else
					enemyCount++;
			}

			// Win is checked before loss; the scores and labels below are reset even after a
			// result is shown.
			if (playerCount >= setCount / 2 + 1)
			{
				WinResult();
			}
			else if (enemyCount >= setCount / 2 + 1)
			{
				LoseResult();
			}

			// Scores are zeroed only after they were stored in the point lists.
			playerScore = 0;
			enemyScore = 0;

			playerSetCount.text = playerCount.ToString();
			enemySetCount.text = enemyCount.ToString();

			playerScoreText.text = playerScore.ToString();
			enemyScoreText.text = enemyScore.ToString();

			return setEnd;

		}
		else
			return setEnd;
	}

	
	void WinResult()
	{
		gameController.ResultCheck(true);

		// Walks every row the dialog has, not just the sets played. Unplayed rows show 0 with both
		// backgrounds hidden, and played rows highlight whichever side scored more in that set.
		for (int i = 0; i < result.winScoreBackList_Player.Length; i++)
		{
			if (i >= playerPointList.Count)
			{
				
				result.winScoreList_Player[i].text = 0.ToString();
				result.winScoreList_Enemy[i].text = 0.ToString();

				result.winScoreBackList_Player[i].gameObject.SetActive(false);
				result.winScoreBackList_Enemy[i].gameObject.SetActive(false);

				result.winScoreList_Player[i].color = losColor;
				result.winScoreList_Enemy[i].color = losColor;
			}
			else
			{
				result.winScoreList_Player[i].text = playerPointList[i].ToString();
				result.winScoreList_Enemy[i].text = enemyPointList[i].ToString();

				if (playerPointList[i] > enemyPointList[i])
				{
					result.winScoreBackList_Player[i].gameObject.SetActive(true);
					result.winScoreBackList_Enemy[i].gameObject.SetActive(false);

					result.winScoreList_Player[i].color = winColor;
					result.winScoreList_Enemy[i].color = losColor;
				}
				else
				{
					result.winScoreBackList_Player[i].gameObject.SetActive(false);
					result.winScoreBackList_Enemy[i].gameObject.SetActive(true);

					result.winScoreList_Player[i].color = losColor;
					result.winScoreList_Enemy[i].color = winColor;
				}
			}

		}

		winPlayer = true;
		Result(winPlayer, setCountList.Count);

		// Stage games record the clear, and world tour games (not stage, level select or gimmick)
		// update the ranking.
		if (GameControllerBase.StageGame)
		{
			StageResult();
		}

		if(!GameControllerBase.StageGame && !GameControllerBase.LevelSelectGame && !PlayGameController.GimmickGame)
		{
			WorldRunkingResult();
		}
	}

	/// <summary>
	/// nonContinue true skips the continue offer; ContinueCancel passes it.
	/// </summary>
	void LoseResult(bool nonContinue = false)
	{
		// In stage games the first loss opens the continue dialog and leaves the result dialog
		// unfilled.
		if(GameControllerBase.StageGame && !nonContinue)
		{
			gameController.continueSet = true;
			ContinueCheck();
		}
		else
		{
			gameController.ResultCheck(false);
			for (int i = 0; i < result.losScoreBackList_Player.Length; i++)
			{
				if (i >= playerPointList.Count)
				{
					
					result.losScoreList_Player[i].text = 0.ToString();
					result.losScoreList_Enemy[i].text = 0.ToString();
					
					result.losScoreBackList_Player[i].gameObject.SetActive(false);
					result.losScoreBackList_Enemy[i].gameObject.SetActive(false);
					
					result.losScoreList_Player[i].color = losColor;
					result.losScoreList_Enemy[i].color = losColor;
				}
				else
				{
					result.losScoreList_Player[i].text = playerPointList[i].ToString();
					result.losScoreList_Enemy[i].text = enemyPointList[i].ToString();
					
					if (playerPointList[i] > enemyPointList[i])
					{
						result.losScoreBackList_Player[i].gameObject.SetActive(true);
						result.losScoreBackList_Enemy[i].gameObject.SetActive(false);
						
						result.losScoreList_Player[i].color = winColor;
						result.losScoreList_Enemy[i].color = losColor;
					}
					else
					{
						result.losScoreBackList_Player[i].gameObject.SetActive(false);
						result.losScoreBackList_Enemy[i].gameObject.SetActive(true);
						
						result.losScoreList_Player[i].color = losColor;
						result.losScoreList_Enemy[i].color = winColor;
					}
				}
				
			}

			winPlayer = false;
			Result(winPlayer, setCountList.Count);
		}
	}

	void ContinueCheck()
	{
		gameController.ContinueCheck += 1;
		needCoinText.text = "× " + ServerSave.ContinueCost;
		continueDialog.SetActive(true);
		gameController.Pause = true;
		// Pausing with a time scale of 0 must be undone by Continue or ContinueCancel.
		Time.timeScale = 0;
	}

	public void Continue()
	{
		// Without enough coins the shop opens while the dialog and the pause stay in place.
		if(SaveData.CoinCount < ServerSave.ContinueCost)
		{
			coinShop.SetActive(true);
			return;
		}

		gameController.Pause = false;
		Time.timeScale = 1;
		continueDialog.SetActive(false);

		// Play resumes level at winSetPoint - 1 each, which is 10-10 with 11.
		playerScore = winSetPoint - 1;
		enemyScore = winSetPoint - 1;

		// A three-set match is rebuilt as one set each, so the next set decides it. Other set
		// counts keep their history.
		if(SetCount == 1)
		{
			playerPointList = new List<int>();
			enemyPointList = new List<int>();
			setCountList = new List<bool>();
		}
		else if(SetCount == 3)
		{
			playerPointList = new List<int>() { winSetPoint, 0};
			enemyPointList = new List<int>() { 0, winSetPoint };
			setCountList = new List<bool>() { true, false };
		}

		int playerCount = 0;
		int enemyCount = 0;
		for (int i = 0; i < setCountList.Count; i++)
		{
			if (setCountList[i])
				playerCount++;
			else
				enemyCount++;
		}

		playerSetCount.text = playerCount.ToString();
		enemySetCount.text = enemyCount.ToString();

		playerScoreText.text = playerScore.ToString();
		enemyScoreText.text = enemyScore.ToString();

		continueDialog.SetActive(false);
		// Coins are spent only after the check above, and the total is clamped at zero.
		SaveData.CoinCount -= ServerSave.ContinueCost;

		if (SaveData.CoinCount < 0)
			SaveData.CoinCount = 0;

		// Set by hand because SetChenge is not run for the tied score.
		deuce = true;

		gameController.SetChenge(true);

		JALNEDOR.GameHistory.InsertDiamondUse(
			itemName        : "コンティニュー",
			itemSubType     : 3,
			price           : ServerSave.ContinueCost,
			resultDiamonds  : SaveData.CoinCount,
			resultServCount : 1
		);
	}

	public void ContinueCancel()
	{
		// Time is restored before the loss dialog plays its animation.
		Time.timeScale = 1;
		LoseResult(true);
		gameController.Result();

	}

	void StageResult()
	{
		int stageNum = StageMst.StageNumCheck;

		//初回クリアならスタミナ回復

		if (SaveData.StageClearLoad(stageNum) == 0 && SaveData.LifeCount < ServerSave.LifeMax)
		{
			LifeManager.LifeAdd(1);
		}

		//ステージクリア情報を保存する
		SaveData.StageClearRecord(stageNum, 1);

		//最大クリアステージ状況を確認する
		StageMst.StageMaxClearCheck();

		//ラケットの開放状況を確認する
		int racketOpenCount = 0;
		// Counts unlocked rackets of getType 0 in array order and stops at the first locked one,
		// whose index goes to openStop.
		int openStop = 0;
		for (int i = 0; i < RacketData.racketModlData.Length; i++)
		{
			if (RacketData.racketModlData[i].getType == 0)
			{
				if (SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID) == 1)
				{
					racketOpenCount++;
				}
				else
				{
					openStop = i;
					break;
				}
			}
		}

		// The next racket opens when this stage matches the threshold at that count; the length
		// check keeps the index in range.
		if (racketOpenCount < RacketData.UnLockNumberStage.Length && stageNum == RacketData.UnLockNumberStage[racketOpenCount])
		{
			SaveData.RacketOpenRecord(RacketData.racketModlData[openStop].racketID, 1);

			Debug.Log("ラケット開放!!!!");
		}
	}

	void WorldRunkingResult()
	{
		//プレイヤーの順位更新
		int playerRunking = SaveData.PlayerRankingNumber;

		// The ranking advances only when the stored ranking number is at most the EnemyId of the
		// current opponent's AI entry.
		if (playerRunking <= EnemyAI.aiPara[EnemyRacket.setNumber].EnemyId)
		{
			playerRunking++;
			SaveData.PlayerRankingNumber = playerRunking;

			//ラケットの開放
			int racketOpenCount = 0;
			int openStop = 0;
			for (int i = 0; i < RacketData.racketModlData.Length; i++)
			{
				if (RacketData.racketModlData[i].getType == 0)
				{
					if (SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID) == 1)
					{
						racketOpenCount++;
					}
					else
					{
						openStop = i;
						break;
					}
				}
			}

			// The next racket opens once the ranking number reaches the threshold at that count.
			if (racketOpenCount < RacketData.UnLockNumber.Length && playerRunking >= RacketData.UnLockNumber[racketOpenCount])
			{
				SaveData.RacketOpenRecord(RacketData.racketModlData[openStop].racketID, 1);

				Debug.Log("ラケット開放!!!!");
			}
		}
	}

	void Result(bool winIsPlayer, int setCount)
	{
		GameControllerBase.gameEnd = true;

		//アニメーション開始
		result.gameObject.SetActive(true);
		result.ResultStart(winIsPlayer, setCount);
	}

	/// <summary>
	/// デバッグ専用メゾット
	/// </summary>
	public void SetCountChenge()
	{
		// int.Parse throws on text that is not a number, and zero or negative values are ignored.
		int changeSetCount = int.Parse(setCountInputField.text);

		if(changeSetCount <= 0)
		{
			return;
		}
		setCount = changeSetCount;
	}

	/// <summary>
	/// デバッグ専用メソット
	/// </summary>
	public void Win()
	{
		// With setCount 3 this preloads one set won 11-0 and a 10-0 score, so the next player
		// point wins the set and the match.
		playerScore = winSetPoint - 1;
		enemyScore = 0;

		setCountList = new List<bool>();
		playerPointList = new List<int>();
		enemyPointList = new List<int>();

		for (int i = 0; i < SetCount / 2; i++)
		{
			setCountList.Add(true);
			playerPointList.Add(winSetPoint);
			enemyPointList.Add(0);
		}

		gameController.pointIsPlayer = true;
		gameController.GameReset();
	}

	/// <summary>
	/// デバッグ専用メソット
	/// </summary>
	public void Lose()
	{
		// Mirrors Win, so the next enemy point ends the match as a loss.
		playerScore = 0;
		enemyScore = winSetPoint - 1;

		setCountList = new List<bool>();
		playerPointList = new List<int>();
		enemyPointList = new List<int>();

		for (int i = 0; i < SetCount / 2; i++)
		{
			setCountList.Add(false);
			playerPointList.Add(0);
			enemyPointList.Add(winSetPoint);
		}

		gameController.pointIsPlayer = false;
		gameController.GameReset();
	}
}
