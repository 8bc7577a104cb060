/*
 * Shows the localized demo caption for a tutorial step. DemoTextCheck forwards to DemoTextWrite,
 * which maps the step to a text key, writes that text and records the step. It sets a display time
 * of one quarter of the text's length.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoPlayText : MonoBehaviour {

    [SerializeField]
    private Text demoText;

    private float activeMaxTime;
    private float activeTime;

    private int demoNumber;

    private int activeNumber;

    private string[] demoCharacters = new string[] { "140", "141", "159", "142", "143" };

    void Start() {

    }

    void Update() {

    }

    public void DemoTextCheck(int demoNumber) {
        DemoTextWrite(demoNumber);
    }

    public void DemoTextWrite(int demoNumber) {

        // Step numbers of 5 and above leave the current text unchanged.
        if(demoNumber >= demoCharacters.Length) {
            return;
        }

        string nextText = Localization.GetText(demoCharacters[demoNumber]);

        // For example, a 40-character text gives an activeMaxTime of 10.
        activeMaxTime = nextText.Length / 4f;

        demoText.text = nextText;

        this.demoNumber = demoNumber;
        activeTime = 0;
    }

}
