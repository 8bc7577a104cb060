/*
 * Fills four gauge images for a racket's power, spin, control and stamina, reading either the
 * player's racket data or an AI entry. A locked entry blanks all gauges and shows question-mark
 * objects instead. lockCheck remembers the last lock state, so the marks are toggled only when
 * that state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParameterCheck : MonoBehaviour {
	//入力のUI格納
	[SerializeField]
	private Image powerPara;
	[SerializeField]
	private Image spinPara;
	[SerializeField]
	private Image controlPara;
	[SerializeField]
	private Image staminaPara;
  [SerializeField]
  private GameObject[] paraQuestionMarks;

  bool lockCheck;

	// Use this for initialization
	void Start () {
    // The marks start hidden, which matches lockCheck's initial value of false.
    for(int i = 0; i < paraQuestionMarks.Length; i++)
    {
      paraQuestionMarks[i].SetActive(false);
    }
	}

	// Update is called once per frame
	void Update () {

	}

	public void ParameterCheckButton(int aiNumber, bool isPlayer = false,bool isLock = false)
	{
    if (isLock != lockCheck)
    {
      for (int i = 0; i < paraQuestionMarks.Length; i++)
      {
        paraQuestionMarks[i].SetActive(isLock);
      }
      lockCheck = isLock;
    }
		if (isLock)
		{
			powerPara.fillAmount = 0f;
			spinPara.fillAmount = 0f;
			controlPara.fillAmount = 0f;
			staminaPara.fillAmount = 0f;
			return;
		}

    // Each gauge is a rank divided by a maximum, giving a fillAmount from 0 to 1. The float locals
    // keep the division from being integer division: rank 3 of max 5 fills 0.6. Spin shares the
    // power maximum, and control shares the stamina maximum.
    float powerMaxRank = RacketData.PowerMaxRank;
    float staminaMaxRank = RacketData.StaminaMaxRank;

    if (isPlayer)
    {
      powerPara.fillAmount = RacketData.powerRank / powerMaxRank;
      spinPara.fillAmount = RacketData.spinRank / powerMaxRank;
      controlPara.fillAmount = RacketData.controlRank / staminaMaxRank;
      staminaPara.fillAmount = RacketData.staminaRank / staminaMaxRank;
    }
    else
    {
      // aiNumber indexes EnemyAI.aiPara here; the player branch ignores it.
      powerPara.fillAmount = EnemyAI.aiPara[aiNumber].power / powerMaxRank;
      spinPara.fillAmount = EnemyAI.aiPara[aiNumber].spin / powerMaxRank;
      controlPara.fillAmount = EnemyAI.aiPara[aiNumber].control / staminaMaxRank;
      staminaPara.fillAmount = EnemyAI.aiPara[aiNumber].stamina / staminaMaxRank;
    }
  }
}
