/*
 * An empty-mesh UI Graphic: it draws nothing yet can still take raycasts.
 */
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;

public class ButtonExpansion : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);
        vh.Clear();
    }

}
