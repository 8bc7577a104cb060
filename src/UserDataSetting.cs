/*
 * Runs the player settings dialog. Start clones one CountrySet for each AIParameter.Country value
 * under the template's parent, frames the saved country and fills in the saved name. The country
 * buttons call CountrySelect and the name field calls PlayerNameInput, and both only change local
 * state. DataSetButton writes the country and the name to SaveData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserDataSetting : MonoBehaviour {
	[SerializeField]
	private CountrySet countrySetOriginal;
	[SerializeField]
	private Scrollbar scrollbar;
	[SerializeField]
	private InputField playerNameInput;
	private int countrySelectNumber;
	/// <summary>
	///スクロールバーに載せた国ノードたち
	///スクロールバーを動かしてると重くなるから対処
	/// </summary>
	[SerializeField]
	private List<CountrySet> countrySets = new List<CountrySet> ();

	private string playerName = string.Empty;

	private void OnEnable () {
		// On the first enable countrySelectNumber is still 0, because Start has not run yet. Start
		// then runs the coroutine again with the saved value.
		StartCoroutine (ScrollbarSet());
	}

	//UserDataDialogを立ち上げるときに国をセットする
	private void Start () {
		//セーブした国を樹立
		countrySelectNumber = SaveData.CountrySelect;
		//セーブした名前
		playerName = SaveData.UserName;

		int countryCount = System.Enum.GetValues (typeof(AIParameter.Country)).Length;
		// The template is hidden so that only the clones show. Each clone is shown only after its
		// frame state is set.
		countrySetOriginal.gameObject.SetActive (false);

		for(int i = 0; i < countryCount; i++) {
			CountrySet setOutObje = Instantiate (countrySetOriginal);
			setOutObje.transform.SetParent (countrySetOriginal.transform.parent);
			// The scale is reset after reparenting, because SetParent keeps the world scale by
			// default.
			setOutObje.transform.localScale = new Vector3 (1f, 1f, 1f);
			setOutObje.NodeCountrySet (this, i);
			countrySets.Add (setOutObje);
			if (countrySelectNumber == i) {
				setOutObje.selectFrame.gameObject.SetActive (true);
			} else {
				setOutObje.selectFrame.gameObject.SetActive (false);
			}
			setOutObje.gameObject.SetActive (true);
		}
		playerNameInput.text = playerName;

		//コンポーネントが機能するまで待つのでコルーチンを実行
		StartCoroutine (ScrollbarSet ());
	}

	/// <summary>
	///スクロールバーを選択国の位置に持っていく
	/// </summary>
	private IEnumerator ScrollbarSet() {
		yield return null;
		// Maps the index onto the range 0 to 1. For example, index 5 of 11 countries gives 5/10 =
		// 0.5.
		float value = (float)countrySelectNumber / (System.Enum.GetValues (typeof(AIParameter.Country)).Length - 1);
		scrollbar.value = value;
	}

	private void Update () {
	}

	/// <summary>
	///選択枠に載せる
	/// </summary>
	public void CountrySelect(int number) {
		for (int i = 0; i < countrySets.Count; i++) {
			countrySets [i].selectFrame.gameObject.SetActive (false);
		}
		// This only stores the choice; it reaches SaveData when DataSetButton runs.
		countrySelectNumber = number;
	}

	/// <summary>
	///プレイヤーの国変更
	/// </summary>
	/// <param name="countryNumber">Country number.</param>
	public void CountryChenge(int countryNumber) {
		SaveData.CountrySelect = countryNumber;
		SaveData.CountrySelectCheck = 1;
	}

	/// <summary>
	///プレイヤーの名前を代入
	/// </summary>
	public void PlayerNameInput() {
		playerName = playerNameInput.text;
	}

	/// <summary>
	///プレイヤーの設定の決定ボタン
	/// </summary>
	public void DataSetButton() {
		CountryChenge (countrySelectNumber);
		SaveData.UserName = playerName;
		SaveData.UserDataSet = 1;
	}
}
