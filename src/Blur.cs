/*
 * Blurs the camera image by halving it up to _iteration times into temporary textures and then
 * scaling back up through the same textures. Each smaller texture is released after use.
 */
using System;
using UnityEngine;

[ExecuteInEditMode()]
[ImageEffectAllowedInSceneView]
public class Blur : MonoBehaviour
{
    [SerializeField, Range(0, 30)]
    public float _iteration = 1;

    private RenderTexture[] _renderTextures = new RenderTexture[30];

    private void OnRenderImage(RenderTexture source, RenderTexture dest)
    {
        int width = source.width;
        int height = source.height;

        RenderTexture renderTexture = source;
        int i = 0;

        RenderTexture temporary = null;
        for (; i < _iteration; i++)
        {
            width /= 2;
            height /= 2;

            if (width < 2 || height < 2)
                break;

            temporary = _renderTextures[i] = RenderTexture.GetTemporary(width, height, 0, source.format);

            Graphics.Blit(renderTexture, temporary);

            renderTexture = temporary;
        }

        // Points at the second-smallest texture. For 1920x1080 with 3 iterations: 960, 480 and 240
        // wide are made, 240 is drawn into 480 and released, then 480 into 960, and 960 goes to
        // dest. With 0 iterations the source is copied straight across.
        i -= 2;
        for (; i >= 0; i--)
        {
            temporary = _renderTextures[i];

            Graphics.Blit(renderTexture, temporary);

            _renderTextures[i] = null;

            RenderTexture.ReleaseTemporary(renderTexture);

            renderTexture = temporary;
        }

        Graphics.Blit(renderTexture, dest);

        if (renderTexture != source)
            RenderTexture.ReleaseTemporary(renderTexture);
    }
}
