/*
 * Turns a globe to face a selected country. CountryCheck takes the target angle from
 * countryAngles, stops the model's animator and records the current angles of the model and the
 * globe; a coroutine arms the motion one frame later. Update runs two phases in order that share
 * rotationTime. First, backRotation eases the animated model back to zero rotation. Then
 * toRotation turns this object from its starting angle to the target and shows the particle
 * object. ResetModel hands the model back to its animator and restarts its current state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GlobeMotion : MonoBehaviour
{
    [SerializeField]
    private GameObject particle;
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private Vector3[] countryAngles;

    [SerializeField]
    private float moveSpeed = 5f;

    private bool toRotation, backRotation;
    private Vector3 toAngle = Vector3.zero;
    private Vector3 modelStartAngle = Vector3.zero;
    private float rotationTime;
    private Vector3 startAngle = Vector3.zero;

    private int endcountry = 999;
    private int startcountry;

    // Use this for initialization
    void Start()
    {
        particle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (backRotation)
        {
            // rotationTime runs from 0 to 1 as the lerp factor; with moveSpeed 5, each phase takes
            // about 0.2 seconds.
            rotationTime += Time.deltaTime * moveSpeed;
            anim.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(modelStartAngle), Quaternion.Euler(Vector3.zero), rotationTime);
            // Ending the back phase resets the shared timer and sets toRotation, so the globe
            // block below starts turning in this same Update.
            if (rotationTime >= 1f)
            {
                rotationTime = 0f;
                backRotation = false;
                toRotation = true;
            }
        }

        if (toRotation)
        {
            rotationTime += Time.deltaTime * moveSpeed;
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(startAngle), Quaternion.Euler(toAngle), rotationTime);
            if (rotationTime >= 1f)
            {
                rotationTime = 0f;
                toRotation = false;
                particle.SetActive(true);
            }
        }
    }

    public void CountryCheck(AIParameter.Country country = AIParameter.Country.Japan, bool isPlayer = false)
    {
        // A request for the country already targeted does nothing; startcountry starts at 0, so a
        // first call with enum value 0 is ignored.
        if (startcountry == (int)country) { return; }
        startcountry = (int)country;
        toAngle = countryAngles[(int)country];
        anim.enabled = false;
        // The model's angle is read after the animator is disabled, so the back phase starts from
        // the pose the animation left.
        modelStartAngle = anim.transform.eulerAngles;
        startAngle = this.transform.eulerAngles;

        StartCoroutine(RotationStartCount((int)country));
    }

    IEnumerator RotationStartCount(int number)
    {
        // The phases are armed one frame after the request, and the particle is hidden until the
        // new turn ends.
        yield return null;
        particle.SetActive(false);
        backRotation = true;
        // The model eases back first, unless the globe already ends at this country.
        if (endcountry == number)
        {
            backRotation = false;
            toRotation = true;
        }
        // Resetting the timer here also restarts a motion that was still in progress.
        rotationTime = 0f;
    }

    public void RotationButton()
    {
        CountryCheck();
    }

    public void ResetModel()
    {
        // The model is zeroed before the animator is re-enabled; Play with normalized time 0
        // restarts the current layer-0 state from the beginning.
        anim.transform.rotation = Quaternion.Euler(Vector3.zero);
        anim.enabled = true;
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
        anim.Play(state.fullPathHash, 0, 0);
    }
}
