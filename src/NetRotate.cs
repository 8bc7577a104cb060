/*
 * While enabled, swings a net back and forth about its y axis around the angle it had on enable,
 * and reverses once the offset reaches maxAngle. Enabling moves two supports and rescales an
 * opacity object to their alternate values. Disabling restores those defaults and the net's
 * starting rotation.
 */
using UnityEngine;

/// <summary>
/// 網が回転するギミック
/// </summary>
public class NetRotate : MonoBehaviour
{
    [SerializeField]
    GameObject net = null;

    [SerializeField]
    float moveSpeed = 1f;

    [SerializeField]
    float maxAngle = 0;
   
    [SerializeField]
    GameObject netOpacity = null;

    [SerializeField]
    Vector3 netOpacityDefaultSize = Vector3.zero;

    [SerializeField]
    Vector3 netOpacityChengeSize = Vector3.zero;

    [SerializeField]
    GameObject netSurporter = null;
    [SerializeField]
    GameObject netSurporter_1 = null;

    [SerializeField]
    Vector3 netSurporterDefaultPosition = Vector3.zero;
    [SerializeField]
    Vector3 netSurporterDefaultPosition_1 = Vector3.zero;
    [SerializeField]
    Vector3 netSurporterChengePosition = Vector3.zero;
    [SerializeField]
    Vector3 netSurporterChengetPosition_1 = Vector3.zero;

    float addAgngle = 0;

    Vector3 defaltNetAngle = Vector3.zero;

    bool anglePlus = true;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // Captured on each enable, so the swing centres on the net's current orientation;
        // OnDisable writes it back.
        defaltNetAngle = net.transform.eulerAngles;
        netSurporter.transform.localPosition = netSurporterChengePosition;
        netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
        netOpacity.transform.localScale = netOpacityChengeSize;
    }

    // Update is called once per frame
    void Update()
    {
        float angleStep = Time.deltaTime * moveSpeed;
        // The check runs before the step, so the offset can pass maxAngle by up to one frame's
        // step before turning. With a maxAngle of 0, the direction flips every frame.
        if (Mathf.Abs(addAgngle) >= maxAngle)
        {
            anglePlus = !anglePlus;
        }

        if (anglePlus)
        {
            addAgngle += angleStep;
        }
        else
        {
            addAgngle -= angleStep;
        }

        net.transform.rotation = Quaternion.Euler(defaltNetAngle.x, defaltNetAngle.y + addAgngle , defaltNetAngle.z );
    }

    private void OnDisable()
    {
        // Resetting the offset and direction makes the next enable start a fresh swing from the
        // centre.
        addAgngle = 0;
        anglePlus = true;
        net.transform.rotation = Quaternion.Euler(defaltNetAngle);
        netOpacity.transform.localScale = netOpacityDefaultSize;
        netSurporter.transform.localPosition = netSurporterDefaultPosition;
        netSurporter_1.transform.localPosition = netSurporterDefaultPosition_1;
    }


}
