/*
 * A country button in the user data dialog. NodeCountrySet binds it to a UserDataSetting and a
 * country index, and pressing it reports that index back and shows this node's selection frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountrySet : MonoBehaviour {
	[SerializeField]
	private int countryNumber;
	/// <summary>
	///国
	/// </summary>
	[SerializeField]
	private AIParameter.Country country;

	private UserDataSetting userDataSetting;
	[SerializeField]
	private Image countryImage;

	public Image selectFrame;
	/// <summary>
	///国をセットする
	///RuleSceneUI担当
	/// </summary>
	/// <param name="userDataSetting">覚える</param>
	/// <param name="number">国の番号</param>
	public void NodeCountrySet(UserDataSetting userDataSetting, int number) {
		this.userDataSetting = userDataSetting;
		countryNumber = number;
		country = (AIParameter.Country)number;
		countryImage.sprite = RacketModelManager.Instance.CountryImageList [number];
	}

	public void CountrySetButton() {
		// CountrySelect first hides the frame of every node in its list, so the frame activated
		// next is the only one shown.
		userDataSetting.CountrySelect (countryNumber);
		selectFrame.gameObject.SetActive (true);
	}
}
