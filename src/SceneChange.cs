using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene changes: the screen fades out, the scene loads, and the screen fades in again.
/// </summary>
public class SceneChange : MonoBehaviour, ISceneLoadEvent
{
    static SceneChange instance;

    [SerializeField] private CanvasGroup canvasGroup;   // フェード
    [SerializeField] private float fadeTime = 0.5f;     // フェード時間

    private string sceneName;
    private AsyncOperation operation;
    private bool loading;

    /// <summary>
    /// Fades to the scene named; a call while a change is under way is ignored.
    /// </summary>
    public static void FadeCanvasGroup(string sceneName)
    {
        if (instance == null)
        {
            // A screen-sized panel over every canvas; it takes taps only while it blocks them.
            GameObject fade = new GameObject("SceneChange", typeof(RectTransform), typeof(Canvas), typeof(CanvasGroup), typeof(Image));
            DontDestroyOnLoad(fade);
            fade.GetComponent<Canvas>().sortingOrder = 100;
            fade.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            ((RectTransform)fade.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            instance = fade.AddComponent<SceneChange>();
            instance.canvasGroup = fade.GetComponent<CanvasGroup>();
            instance.canvasGroup.alpha = 0;
            instance.canvasGroup.blocksRaycasts = false;
        }
        if (instance.loading)
        {
            return;
        }
        instance.sceneName = sceneName;
        instance.StartCoroutine(instance.Load(instance));
    }

    IEnumerator Load(ISceneLoadEvent loadEvent)
    {
        loadEvent.LoadFirst();
        loadEvent.LoadStart();
        while (!loadEvent.LoadEffectOut())
        {
            yield return null;
        }
        operation = SceneManager.LoadSceneAsync(sceneName);
        while (!loadEvent.LoadEffectIdle())
        {
            yield return null;
        }
        while (!loadEvent.LoadEffectIn())
        {
            yield return null;
        }
        loadEvent.LoadEnd();
    }

    public void LoadFirst()
    {
        loading = true;
    }

    public void LoadStart()
    {
        // The fade blocks taps until the new scene is in.
        canvasGroup.blocksRaycasts = true;
    }

    public bool LoadEffectOut()
    {
        canvasGroup.alpha = Mathf.Clamp01(canvasGroup.alpha + Time.unscaledDeltaTime / fadeTime);
        return canvasGroup.alpha >= 1;
    }

    /// <summary>
    /// Waits for the load; a scene that is not in the build leaves the old one, as it is.
    /// </summary>
    public bool LoadEffectIdle()
    {
        return operation == null || operation.isDone;
    }

    public bool LoadEffectIn()
    {
        canvasGroup.alpha = Mathf.Clamp01(canvasGroup.alpha - Time.unscaledDeltaTime / fadeTime);
        return canvasGroup.alpha <= 0;
    }

    public void LoadEnd()
    {
        canvasGroup.blocksRaycasts = false;
        operation = null;
        loading = false;
    }
}
