using UnityEngine;

public class SlopeGimmick : MonoBehaviour
{

    [SerializeField]
    EnemyRacket enemy = null;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any ball contact with the slope flags an irregular bounce for the CPU racket.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            enemy.IrregularBound = true;
        }
    }


}
