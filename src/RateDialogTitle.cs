using UnityEngine;

/// <summary>
/// The rate prompt on the title.
/// </summary>
public class RateDialogTitle : MonoBehaviour
{
    [SerializeField] private GameObject rateDialog;     // レートダイアログ
    [SerializeField] private string storeUrl;           // ストアのページ

    /// <summary>
    /// Shows the prompt when the server lets it and the player has played enough without an
    /// answer.
    /// </summary>
    public void RateCheck()
    {
        if (ServerSave.RateDialogUse == 1 && SaveData.AppRateFlg == 0 &&
            SaveData.AppRateCount >= ServerSave.RateDialogShowCount)
        {
            rateDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Rates now: the store opens and the prompt does not come back.
    /// </summary>
    public void RateButton()
    {
        SaveData.AppRateFlg = 1;
        Application.OpenURL(storeUrl);
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// Later: the count of plays starts again.
    /// </summary>
    public void LaterButton()
    {
        SaveData.AppRateCount = 0;
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// Never: the prompt does not come back.
    /// </summary>
    public void NeverButton()
    {
        SaveData.AppRateFlg = 1;
        rateDialog.SetActive(false);
    }
}
