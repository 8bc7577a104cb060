/*
 * Keeps the racket prefabs, racket sprites and flag sprites in a lazily found singleton that
 * persists across scene loads. Start runs once when the object starts. If the first racket has not
 * been recorded as unlocked, it unlocks it and falls back to index 0. It then performs a one-time
 * unlock migration and copies the chosen racketModlData entry into RacketData's shared static
 * fields. The RacketModelSet overloads replace the last child of a parent object with a fresh
 * prefab instance reset to the parent's origin. One overload can recolor the model black or white
 * through MaterialChenge to show a lock state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラケットモデルマネージャー
/// </summary>
public class RacketModelManager : MonoBehaviour
{
    protected static RacketModelManager instance;
    /// <summary>
    /// Indexed by the same model number as RacketData.racketModlData; an index past the list's end
    /// throws when a model is set.
    /// </summary>
    [SerializeField] private List<GameObject> racketModelList;    //  ラケットのモデルリスト
    [SerializeField] private List<Sprite> racketImageList;  // ラケットの画像リスト
    [SerializeField] private List<Sprite> countryImageList; // 国旗のアイコンイメージ

    public static RacketModelManager Instance
    {
        get
        {
            // instanceがnullの場合にはインスタンスを検索
            if (instance == null)
            {
                // Found on first access and cached. If no instance exists, an error is logged and
                // null is returned, so callers such as RacketSelectManager would then fail when
                // they dereference it.
                instance = (RacketModelManager)FindObjectOfType(typeof(RacketModelManager));

                // インスタンスが見つからなかった場合はエラー
                if (instance == null)
                {
                    Debug.LogError("RacketModelManager Instance Error");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// ラケットモデルのリストを取得
    /// </summary>
    public List<GameObject> RacketModelList
    {
        get
        {
            return racketModelList;
        }
    }

    /// <summary>
    /// ラケット画像リストを取得
    /// </summary>
    public List<Sprite> RacketImageList
    {
        get
        {
            return racketImageList;
        }
    }

    /// <summary>
    /// 国旗アイコンイメージリストを取得
    /// </summary>
    public List<Sprite> CountryImageList
    {
        get
        {
            return countryImageList;
        }
    }

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Awake()
    {
        // シーン遷移で破棄されないようにする
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 開始時処理
    /// </summary>
    private void Start()
    {
        int racketNumber = SaveData.PlayerSelectRacket;

        // A result of 0 from RacketOpenLoad means the first table racket is not yet recorded as
        // unlocked. RacketIns then unlocks it and replaces the saved selection with index 0.
        if (SaveData.RacketOpenLoad(RacketData.racketModlData[0].racketID) == 0)
        {
            RacketIns(out racketNumber);
        }

        RacketData racket = SaveData.PlayerRacketParameterLoad();

        // One-time pass guarded by RacketMoveOn: if old-format racket parameters exist, unlock the
        // rackets whose IDs that list holds.
        if (SaveData.RacketMoveOn == 0 && racket != null)
        {

            for (int i = 0; i < racket.racketIDList.Count; i++)
            {
                SaveData.RacketOpenRecord(racket.racketIDList[i], 1);
            }

            SaveData.RacketMoveOn = 1;
        }

        // The same seven-field copy appears in RacketSelectManager.SelectAction; both must change
        // together if RacketData gains or loses a stat.
        RacketData.id = RacketData.racketModlData[racketNumber].racketID;
        RacketData.name = RacketData.racketModlData[racketNumber].name;
        RacketData.nameEng = RacketData.racketModlData[racketNumber].nameEng;
        RacketData.powerRank = RacketData.racketModlData[racketNumber].power;
        RacketData.spinRank = RacketData.racketModlData[racketNumber].spin;
        RacketData.staminaRank = RacketData.racketModlData[racketNumber].stamina;
        RacketData.controlRank = RacketData.racketModlData[racketNumber].control;
    }

    /// <summary>
    /// ラケットを生成
    /// </summary>
    /// <param name="racketNumber"></param>
    public void RacketIns(out int racketNumber)
    {
        // ラケットを生成
        racketNumber = 0;
        // A value of 1 is the unlocked state that RacketSelectManager.Start checks with
        // RacketOpenLoad.
        SaveData.RacketOpenRecord(RacketData.racketModlData[racketNumber].racketID, 1);
        Debug.Log("ラケット生成");
    }

    /// <summary>
    /// モデルを指定した位置にセットする
    /// </summary>
    /// <param name="modelNumber"></param>
    /// <param name="modelParent"></param>
    public void RacketModelSet(int modelNumber, GameObject modelParent)
    {
        GameObject child = null;

        // The loop keeps only the last child, so if the parent holds several children, only that
        // one is replaced and the others stay.
        foreach (Transform tr in modelParent.transform)
        {
            child = tr.gameObject;
        }

        // Destroy is deferred to the end of the frame, so the old model still exists alongside the
        // new one for the rest of this frame.
        Destroy(child);

        child = Instantiate(RacketModelList[modelNumber]);
        child.transform.SetParent(modelParent.transform);
        // SetParent keeps the world transform by default, so the local scale, rotation and
        // position are reset to make the model sit exactly at the parent's origin.
        child.transform.localScale = new Vector3(1f, 1f, 1f);
        child.transform.localRotation = Quaternion.Euler(Vector3.zero);
        child.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// モデルを指定した位置にセットする
    /// </summary>
    /// <param name="modelNumber"></param>
    /// <param name="modelParent"></param>
    public void RacketModelSet(int modelNumber, GameObject modelParent, out GameObject returnChild)
    {

        GameObject child = null;

        foreach (Transform tr in modelParent.transform)
        {
            child = tr.gameObject;
        }

        Destroy(child);

        child = Instantiate(RacketModelList[modelNumber]);
        child.transform.SetParent(modelParent.transform);
        child.transform.localScale = new Vector3(1f, 1f, 1f);
        child.transform.localRotation = Quaternion.Euler(Vector3.zero);
        child.transform.localPosition = Vector3.zero;

        // Hands back the new instance so the caller can adjust it further, for example with
        // MaterialChenge.
        returnChild = child;
    }

    /// <summary>
    /// モデルを指定した位置にセットする
    /// </summary>
    /// <param name="modelNumber"></param>
    /// <param name="modelParent"></param>
    public void RacketModelSet(int modelNumber, GameObject modelParent, bool isLock, bool materialOnly = false)
    {

        GameObject child = null;

        foreach (Transform tr in modelParent.transform)
        {
            child = tr.gameObject;
        }
        
        // When materialOnly is true, the existing last child is kept and only recolored. If the
        // parent has no child, child stays null and nothing happens.
        if (!materialOnly)
        {
            Destroy(child);

            child = Instantiate(RacketModelList[modelNumber]);
            child.transform.SetParent(modelParent.transform);
            child.transform.localScale = new Vector3(1f, 1f, 1f);
            child.transform.localRotation = Quaternion.Euler(Vector3.zero);
            child.transform.localPosition = Vector3.zero;
        }

        if (child != null)
        {
           MaterialChenge(child, isLock);
        }
    }

    /// <summary>
    /// 使用ラケットのモデルのマテリアル状態を調整する
    /// </summary>
    /// <param name="model">使用ラケットモデル</param>
    /// <param name="isLock">ロックされているか</param>
    public void MaterialChenge(GameObject model, bool isLock = false)
    {
        // Only direct children are visited, not the root model or deeper descendants, so a
        // renderer placed elsewhere in the hierarchy is not recolored.
        foreach (Transform tr in model.transform)
        {
            // レンダラーが無ければ
            if (tr.GetComponent<Renderer>() == null)
            {
                // 名前だけ記録して次へ
                Debug.Log(tr.name);
                continue;
            }

            // ロックされていれば黒に設定
            if (isLock)
            {
                // Renderer.material gives this renderer its own material instance, so the color
                // change does not affect other objects that share the material.
                tr.GetComponent<Renderer>().material.color = Color.black;
            }
            else
            {
                tr.GetComponent<Renderer>().material.color = Color.white;
            }
        }
    }

    /// <summary>
    /// 使用ラケットの画像をセットする
    /// </summary>
    /// <param name="imageNumber"></param>
    /// <param name="racketImage"></param>
    public void RacketImageSet(int imageNumber, Image racketImage)
    {
        racketImage.sprite = racketImageList[imageNumber];
    }
}
