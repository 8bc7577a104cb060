/*
 * Holds references to one login-bonus day's three state objects, its coin group, amount text and
 * gift image, for LoginBonusManager to set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusIcon : MonoBehaviour
{
    public GameObject object1;
    public GameObject object2;
    public GameObject object3;
    public GameObject coinParent;
    public Text numText;
    public Image giftImage;
}
