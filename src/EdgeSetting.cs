/*
 * Records the starting scale and positions of the visible net and its two supports, can apply
 * inspector presets, and sets how far to each side the enemy aims. OnEnable captures those
 * starting values and then, if the matching flags are set, applies the preset aim edges and net
 * layout. EdgeSet lets a caller override both; it shifts the net using the difference between the
 * requested support positions and the captured ones, so OnEnable must have run first. EdgeReset
 * puts the enemy aim back to 0.65 on both sides and reapplies the presets, and disabling the
 * component calls it.
 */
using UnityEngine;

//画面上で見えるエッジの設定など
public class EdgeSetting : MonoBehaviour
{
    /*手動設定やレベル調整------*/
    private Vector3 netOpacityDefaultSize = Vector3.zero;//本来の見かけのネットの大きさ
    private Vector3 netDefaultPos = Vector3.zero;//ネットの位置
    /// <summary>
    /// Returns the inspector preset size, not the recorded scene size; EdgeSet uses its z as the
    /// starting point of the half-way scaling.
    /// </summary>
    public Vector3 GetDefalutNetSize { get { return netOpacityChengeSize; } }//扱いやすい大きさを公開

    [SerializeField]
    private EnemyAI enemy;
    [SerializeField]
    private bool edgeChange;
    [SerializeField]
    private bool netSizeChange;//ネットの大きさなどを変更するかどうかの記入用
    [SerializeField]
    private GameObject netOpacity;//画面上で見せるだけのオブジェクト
    [SerializeField]
    private GameObject netSurporter;
    [SerializeField]
    private GameObject netSurporter_1;
    [SerializeField]
    private float leftPos = 0.65f;
    [SerializeField]
    private float rightPos = 0.65f;
    [SerializeField]
    private Vector3 netOpacityChengeSize = new Vector3(1, 1, 1);//見かけレベルの大きさ変更
    private Vector3 netSurporterDefaultPosition = Vector3.zero;
    private Vector3 netSurporterDefaultPosition_1 = Vector3.zero;
    /// <summary>
    /// Both properties return the preset support positions, not the positions captured in OnEnable.
    /// </summary>
    public Vector3 NetSurporterDefaultPos { get { return netSurporterChengePosition; } }//ジャッジ用にネットのポジション公開
    public Vector3 NetSurporterDefaultPos_1 { get { return netSurporterChengetPosition_1; } }//ジャッジ用に台の外側からのネットの距離公開
    [SerializeField]
    private Vector3 netSurporterChengePosition = new Vector3(0, -0.6893f, 0);//支柱の大きさ変更
    [SerializeField]
    private Vector3 netSurporterChengetPosition_1 = new Vector3(0, -0.6893f, 0);

    // Use this for initialization
    void OnEnable()
    {
        // Captured before any preset is applied below, so these hold the scene's own values and
        // are the reference EdgeSet measures against.
        netOpacityDefaultSize = netOpacity.transform.localScale;
        netSurporterDefaultPosition = netSurporter.transform.localPosition;
        netSurporterDefaultPosition_1 = netSurporter_1.transform.localPosition;
        netDefaultPos = netOpacity.transform.localPosition;

        if (edgeChange)
        {
            // AimSidechange makes the enemy use these edges. EdgeReset sets it back to false.
            enemy.AimSidePositionRight = rightPos;
            enemy.AimSidePositionLeft = leftPos;
            enemy.AimSidechange = true;
        }

        //ラケット台の外側からラケットまでの距離も入力されているならば
        if (netSizeChange)
        {
            netSurporter.transform.localPosition = netSurporterChengePosition;
            netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
            netOpacity.transform.localScale = netOpacityChengeSize;
        }
    }

    private void Update()
    {

    }

    //引数に合わせてエッジなどを変更
    /// <summary>
    /// エッジをセットする
    /// </summary>
    public void EdgeSet(float rightEdge,float leftEdge,bool surpoterChenge,Vector3 netsurpoterPos, bool surpoterChenge_1, Vector3 netsurpoterPos_1, Vector3 netSize)
    {
        //ターゲットエッジを変更
        enemy.AimSidePositionRight = rightEdge;
        enemy.AimSidePositionLeft = leftEdge;
        enemy.AimSidechange = true;

        //ラケット台の外側からラケットまでの距離も入力されているならば
        if (surpoterChenge)
        {
            netSurporter.transform.localPosition = netsurpoterPos;
            // The net moves by half the support's z offset, which keeps it centred between the
            // supports. For example, a default z of 0 and a request of -0.2 give a difference of
            // 0.2, so the net moves +0.1.
            float difference = Mathf.Abs(netsurpoterPos.z - netSurporterDefaultPosition.z);
            netOpacity.transform.localPosition = new Vector3(netDefaultPos.x, netDefaultPos.y, netDefaultPos.z +  difference / 2);
        }
        //ラケット台の外側からラケットまでの距離も入力されているならば
        if (surpoterChenge_1)
        {
            netSurporter_1.transform.localPosition = netsurpoterPos_1;
            float difference = Mathf.Abs(netsurpoterPos_1.z - netSurporterDefaultPosition_1.z);
            // This moves the net the other way. When both flags are true it runs second, so its
            // position replaces the one set above.
            netOpacity.transform.localPosition = new Vector3(netDefaultPos.x, netDefaultPos.y, netDefaultPos.z - difference / 2);
        }

        // When only one side moves, the net's z scale moves half the way from the preset size to
        // the request, e.g. a preset of 1 and a request of 1.4 give 1.2, and 0.6 gives 0.8.
        if (!surpoterChenge || !surpoterChenge_1) {
            netOpacity.transform.localScale = new Vector3(netSize.x, netSize.y, GetDefalutNetSize.z + ((netSize.z - GetDefalutNetSize.z) / 2));
        }
        else
        {
            // Both supports moved, so the requested size is used as given.
            netOpacity.transform.localScale = netSize;
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void EdgeReset()
    {
        //敵のエッジを戻す
        enemy.AimSidePositionRight = 0.65f;
        enemy.AimSidePositionLeft = 0.65f;
        // Turning the flag off tells the enemy to stop using the 0.65 values written above.
        enemy.AimSidechange = false;

        //ラケット台の外側からラケットまでの距離も入力されているならば
        if (netSizeChange)
        {
            netSurporter.transform.localPosition = netSurporterChengePosition;
            netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
            netOpacity.transform.localScale = netOpacityChengeSize;
            // A fixed local position, not the captured netDefaultPos.
            netOpacity.transform.localPosition = new Vector3(0, -0.688f, 0);
        }
    }

    /// <summary>
    /// 解放時にリセット
    /// </summary>
    private void OnDisable()
    {
        // Running this on disable means the enemy aim is always restored when this object turns
        // off.
        EdgeReset();
    }
}
