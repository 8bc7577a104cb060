using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// ラケットの持つ位置を設定する
/// </summary>
public class RacketModelPosSet : MonoBehaviour
{
    [SerializeField] private Transform racketImage;
    [SerializeField] private Slider posXSlider;     // スライダー(確認用)
    [SerializeField] private Slider posYSlider;     // スライダー(確認用)

    private float posX; // 座標
    private float posY; // 座標

    /// <summary>
    /// 開始時処理
    /// </summary>
    void Start ()
    {
        posX = SaveData.RacketGripPosX;
        posY = SaveData.RacketGripPosY;

        // Inverse of RacketGripPosXSet: posX 0.05 gives slider 5; both mappings must change
        // together.
        posXSlider.value = (posX / 0.1f) * 10;
        // Inverse of RacketGripPosYSet: posY 0.145 gives slider 5, assuming a 0-10 slider.
        posYSlider.value = ((posY - 0.09f) / 0.11f) * 10;
	}

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
    }

    /// <summary>
    /// ラケットの持つ位置を指定
    /// </summary>
    /// <param name="slider"></param>
    public void RacketGripPosXSet(Slider slider)
    {
        // Slider 0-10 becomes 0-1; posX then spans 0-0.1.
        float value = slider.value / 10;
        posX = value * 0.1f;

        racketImage.localPosition = new Vector2(value * 22.5f, racketImage.localPosition.y);
    }

    /// <summary>
    /// ラケットの持つ位置を指定
    /// </summary>
    /// <param name="slider"></param>
    public void RacketGripPosYSet(Slider slider)
    {
        float value = slider.value / 10;
        // posY spans 0.09-0.2 over the slider; preview moves 0-45 units.
        posY = 0.09f + value * 0.11f;

        racketImage.localPosition = new Vector2(racketImage.localPosition.x, value * 45f);
    }

    /// <summary>
    /// ラケットモデルの位置を保存する
    /// </summary>
    public void SaveModelPos()
    {
        // Nothing is stored until this is called; slider moves alone are discarded.
        SaveData.RacketGripPosX = posX;
        SaveData.RacketGripPosY = posY;
    }
}
