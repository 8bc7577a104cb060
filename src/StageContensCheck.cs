using System;
using UnityEngine;

/// <summary>
/// The stage's contents, shown before it starts.
/// </summary>
public class StageContensCheck : MonoBehaviour
{
    public void ContensCheck(Action endAction) { }
}
