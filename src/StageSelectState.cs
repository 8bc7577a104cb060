/*
 * Fills one stage panel with the label "Stage N", the given table sprite, and the country image
 * taken from RacketModelManager's list at countryNumber, which must be a valid index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectState : MonoBehaviour {

    [SerializeField]
    private Text stageNumberText;
    [SerializeField]
    private Image tabelImage;
    [SerializeField]
    private Image countryImage;

    public void TableImageSet(int stageNumber, Sprite imageSprite, int countryNumber) {

        stageNumberText.text = "Stage " + stageNumber;
        tabelImage.sprite = imageSprite;
        countryImage.sprite = RacketModelManager.Instance.CountryImageList[countryNumber];
    }
}
