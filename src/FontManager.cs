/*
 * Holds two serialized Text components whose fonts are exposed as a default font and an alternate
 * font, and publishes the instance through a static field set in Awake. A coroutine makes a Text
 * show blank for a frame and then puts its string back. Both Chinese-setting methods leave their
 * argument unchanged.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// フォントの管理
/// </summary>
public class FontManager : MonoBehaviour
{
    //英語、中国語の為のフォント生成
    [SerializeField]
    Text fontDefault = null;

    [SerializeField]
    Text fontChange = null;


    public Font FontDefault
    {
        get { return fontDefault.font; }
    }

    public Font FontChange
    {
        get { return fontChange.font; }
    }

    int frameCount = 0;

    //中国語対策　変更の対象になるテキストを格納しておく
    private List<Text> ChineseTextList = new List<Text>();
    private List<string> ChineseStringList = new List<string>();


    /// <summary>
    /// Assigned in Awake, so it is null until an instance has woken, and the instance that wakes
    /// last replaces any earlier one.
    /// </summary>
    public static FontManager Incetanse = null;

    private void Awake()
    {
        Incetanse = this;
    }


    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// 中国語設定
    /// </summary>
    /// <param name="text"></param>
    public void ChinieseSet(ref Text text)
    {
    }

    /// <summary>
    /// 中国語設定
    /// </summary>
    /// <returns></returns>
    public Text ChinieseSetProp(Text text)
    {

        return text;

    }


    /// <summary>
    /// The string is read before it is blanked, so the same content is written back after the
    /// second end-of-frame wait.
    /// </summary>
    IEnumerator ChineseTextRefresh(Text  text)
    {
      
        //1フレーム待つ
        yield return new WaitForEndOfFrame();
        //文字を一時的に格納しておく
        string s = text.text;
        if (text != null)
        {
          
            //文字を空にする
            text.text = "　";
        }

        yield return new WaitForEndOfFrame();

        if (text != null)
        {
             //文字を書き戻す
            text.text = s;
        }

        yield break;

    }
}
