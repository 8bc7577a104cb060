/*
 * Shows the panel for a ball call and hides it again after one second of scaled time, then
 * deactivates this object too. A second coroutine shows the deuse panel the same way and clears a
 * static flag when it finishes. Callers must run that one with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボールのジャッジを表示する処理
/// </summary>
public class Judge : MonoBehaviour
{
    /// <summary>
    /// Reset to false by DeuseJudge once its panel has been shown for a second.
    /// </summary>
    public static bool DeuseFlag = false;
    public enum BallJugle
    {
        Out,
        Net,
        TwoBounds,
        Let,
        ZeroBounce

    }

    [SerializeField]
    GameObject outUI = null;
    [SerializeField]
    GameObject netUI = null;
    [SerializeField]
    GameObject twoBoundsUI = null;
    [SerializeField]
    GameObject letUI = null;

    [SerializeField]
    GameObject deuse = null;

    public void JudgeAnim(BallJugle judge)
    {
        switch (judge)
        {
            case BallJugle.Out:
                outUI.SetActive(true);
                StartCoroutine(JudgeClose(outUI));
                break;
            case BallJugle.Net:
                netUI.SetActive(true);
                StartCoroutine(JudgeClose(netUI));
                break;
            case BallJugle.TwoBounds:
                twoBoundsUI.SetActive(true);
                StartCoroutine(JudgeClose(twoBoundsUI));
                break;
            case BallJugle.Let:
                letUI.SetActive(true);
                StartCoroutine(JudgeClose(letUI));
                break;
            // ZeroBounce has no panel, so it shows nothing and starts no timer.
            default:
                break;
        }
    }

    IEnumerator JudgeClose(GameObject closeObje)
    {
        yield return new WaitForSeconds(1f);
        closeObje.SetActive(false);
        // Deactivating this object also stops its running coroutines, so when two calls overlap,
        // the first timer to fire ends the other.
        gameObject.SetActive(false);
    }


    public IEnumerator DeuseJudge()
    {
        gameObject.SetActive(true);
        deuse.SetActive(true);
        yield return new WaitForSeconds(1f);
        DeuseFlag = false;
        deuse.SetActive(false);
        gameObject.SetActive(false);
    }
}
