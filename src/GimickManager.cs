/*
 * Keeps exactly one object of a serialized gimmick array active. The index comes from a static
 * game number on enable, or from a dropdown in debug mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GimickManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] gimick = null;
    /// <summary>
    /// どの位置に出すか判別する番号
    /// </summary>
    int GimmickCheck;
    [SerializeField]
    private Dropdown dropDown = null;

    private void OnEnable()
    {
        GimmickCheck = PlayGameController.GimmickNumber;
        
        if (GameControllerBase.IsDebug)
        {
            // A number of zero leaves the dropdown at its current value, and that value then picks
            // the gimmick.
            if (GimmickCheck > 0)
            {
                dropDown.value = GimmickCheck;
            }
            GimmickChenge(dropDown);
        }
        else
        {
            GimmickChenge(GimmickCheck);
        }

    }


    // Use this for initialization
    void Start()
    {
  
    }

    public void GimmickChenge(int number)
    {
       
        
        // When the stored number is past the array end, nothing is toggled and the previous
        // selection stays visible.
        if (GimmickCheck >= gimick.Length)
        {
            return;
        }
        // Every gimmick is hidden first, so only the chosen index ends up active.
        for (int i = 0; i < gimick.Length; i++)
        {
            gimick[i].SetActive(false);
        }

        gimick[number].SetActive(true);
    }

    public void GimmickChenge(Dropdown dropDown)
    {
        GimmickCheck = dropDown.value; ;
        GimmickChenge(GimmickCheck);
    }

    
}
