using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pages of the training select screen, side by side: the scrollbar brings one into view.
/// </summary>
public class PageController : MonoBehaviour
{
    [SerializeField] private Scrollbar scrollbar;   // 横スクロールバー
    [SerializeField] private int pageCount = 4;     // ページ数

    /// <summary>
    /// The page in view: the scrollbar runs from 0 at the first page to 1 at the last.
    /// </summary>
    public int GetPage
    {
        get { return Mathf.RoundToInt(scrollbar.value * (pageCount - 1)); }
    }
}
