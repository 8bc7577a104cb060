/*
 * Hides the target object activeOffTime seconds after this component is enabled, 2.5 seconds by
 * default; each enable starts a new timer.
 */
using UnityEngine;
using System.Collections;

public class TutorialCoinGet : MonoBehaviour {
	[SerializeField]
	private GameObject activeChengeObje;

	[SerializeField]
	private float activeOffTime = 2.5f;

	private void OnEnable () {
		StartCoroutine ("ActiveOff");
	}

	/// <summary>
	///コインの文字を消す
	/// </summary>
	private IEnumerator ActiveOff() {
		yield return new WaitForSeconds (activeOffTime);
		activeChengeObje.SetActive (false);
	}
}
