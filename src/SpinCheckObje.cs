/*
 * Places a spin-check target for training. SpinObjeSet moves it to one of three preset positions,
 * hands the check and controller on to its break object, and pushes the block back by a distance
 * chosen by the training level.
 */
using UnityEngine;

public class SpinCheckObje : MonoBehaviour {

	private int rootNumber;
	[SerializeField]
	private GameObject block;
	[SerializeField]
	private SpinBreakObje breakObje;
	[SerializeField]
	private float[] breakObjDistance;

	public Vector3[] positions = new Vector3[] {
		new Vector3 (0f, 1f, 1.2f),
		new Vector3 (-0.5f, 1f, 1.2f),
		new Vector3 (0.5f, 1f, 1.2f),
	};

	// Update is called once per frame
	void Update () {
	
	}

	public void SpinObjeSet(int number, TrainingCheck check, GameControllerBase gameControllerBase) {
		this.rootNumber = number;
		transform.position = positions [rootNumber];
		this.breakObje.check = check;
		this.breakObje.gameControllerBase = gameControllerBase;
		// rootNumber must be 0 to 2, and TrainingGameController.trainingLevel must index
		// breakObjDistance, or the array access throws.
		block.transform.localPosition = new Vector3 (
			0, 
			-0.08f, 
			-breakObjDistance[TrainingGameController.trainingLevel]
		);
	}
}
