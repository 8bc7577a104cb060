using UnityEngine;

/// <summary>
/// The rate prompt after a won match, for a player who has not answered it yet.
/// </summary>
public class SecondRateDialog : MonoBehaviour
{
    [SerializeField] private GameObject rateDialog;     // レートダイアログ
    [SerializeField] private string storeUrl;           // ストアのページ

    /// <summary>
    /// Opens after a win (result 0) once enough matches have been played since the last answer;
    /// says whether it opened.
    /// </summary>
    public bool Initialize(int result)
    {
        if (ServerSave.RateDialogUse == 1 && result == 0 &&
            SaveData.SecondAppRateCount >= ServerSave.RateDialogShowCount)
        {
            rateDialog.SetActive(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rates now: the store opens and the prompt does not come back.
    /// </summary>
    public void RateButton()
    {
        SaveData.FirstAppRateFlg = 1;
        Application.OpenURL(storeUrl);
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// Later: the count of matches starts again.
    /// </summary>
    public void LaterButton()
    {
        SaveData.SecondAppRateCount = 0;
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// Never: the prompt does not come back.
    /// </summary>
    public void NeverButton()
    {
        SaveData.FirstAppRateFlg = 1;
        rateDialog.SetActive(false);
    }
}
