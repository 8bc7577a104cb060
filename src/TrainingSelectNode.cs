/*
 * A training page node. SetTraining turns its index into a menu value plus localized name and
 * guide texts. Each frame, its text fades with the horizontal distance between the node and the
 * screen point of the canvas frame. SelectTraining stores the menu in TrainingSelectManager and
 * loads the training scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// トレーニングモードのセレクトシーン
/// </summary>
public class TrainingSelectNode : MonoBehaviour {

	[SerializeField]
	private int trainingNumber;

	private RectTransform myRect;

	public TrainingGameController.TrainingMenu menu;

	[SerializeField]
	private Text traininNameText;
	[SerializeField]
	private Text trainingGuideText;

	/// <summary>
	/// There are six entries, indexed by trainingNumber, and each one is passed to
	/// Localization.GetText.
	/// </summary>
	private string[] trainingName = new string[]{
		"13", //ページ1
		"15", //ページ2
		"17", //ページ3
		"19", //ページ4
		"21", //ページ5
		"23", //ページ6
	};

	private string[] trainingGuide = new string[]{
		"14", //ページ1
		"16", //ページ2
		"18", //ページ3
		"20", //ページ4
		"22", //ページ5
		"24", //ページ6
	};

	[SerializeField]
	private CanvasGroup textParent;

	[SerializeField]
	private GameObject canvasFrame;

	[SerializeField]
	private CanvasGroup textGroup;
	private UnityEngine.EventSystems.PointerEventData eventData;

	void Start () {
		myRect = this.GetComponent<RectTransform> ();
		SetTraining (trainingNumber);
		eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
	}

	void Update() {
		eventData.position = RectTransformUtility.WorldToScreenPoint(null, canvasFrame.transform.position);
		Vector3 pos = gameObject.transform.InverseTransformPoint(eventData.position);
		// Alpha falls by 1 for every 200 units of offset. For example, x = 100 gives 0.5 and x =
		// 200 gives 0.
		textGroup.alpha = 1f - (Mathf.Abs (pos.x) / 200);
	}

	public void SetTraining(int trainingNumber) {
		this.trainingNumber = trainingNumber;
		// Enum.ToObject accepts any int, so an index with no matching member still yields a value.
		menu = (TrainingGameController.TrainingMenu)System.Enum.ToObject (
			typeof(TrainingGameController.TrainingMenu), 
			trainingNumber
		);
		traininNameText.text = Localization.GetText(trainingName [trainingNumber]);
		trainingGuideText.text = Localization.GetText(trainingGuide [trainingNumber]);
	}

	public void SelectTraining() {
		TrainingSelectManager.menu = menu;
		SceneManager.LoadSceneAsync (SceneName.Training.ToString());
	}
}
