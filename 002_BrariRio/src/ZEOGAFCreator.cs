/*
 * Builds a GAF movie clip at runtime from serialized inspector fields. The clip is created once,
 * in Awake or on first access to the clip property, on a new child object. It uses a custom
 * resource delegate that hands back the serialized texture resource.
 */
using System;
using GAF.Assets;
using GAF.Core;
using UnityEngine;
using Random = UnityEngine.Random;

public class ZEOGAFCreator : MonoBehaviour
{
    [SerializeField]
    private GAFWrapMode mode;

    [SerializeField]
    private GAFAnimationAsset animationAsset;

    [SerializeField]
    private GAFTexturesResource texturesResource;

    private int TimelineID = 0;

    private AssetBundle m_Bundle = null;
    private GAFMovieClip _clip;
    private bool BakeObjects = true;

    [SerializeField]
    private Vector3 Position = Vector3.zero;

    /// <summary>
    /// Lazily creates the clip if it is read before Awake has run.
    /// </summary>
    public GAFMovieClip clip
    {
        get
        {
            if (_clip == null)
            {
                _clip = createClip();
            }

            return _clip;
        }
    }

    void Awake()
    {
        if (_clip == null)
        {
            _clip = createClip();
        }
    }

    /// <summary>
    /// Ignores the requested name and always returns the serialized resource, logging an error when
    /// that resource is null.
    /// </summary>
    GAFTexturesResource getResource(string _ResourceName)
    {
        if (texturesResource == null)
        {
            Debug.LogError("cannot find zombie cache:" + _ResourceName + (texturesResource == null));
        }

        return texturesResource;
    }

    GAFMovieClip createClip()
    {
        if (animationAsset == null)
        {
            Debug.LogError("Cannot find gaf asset" + (animationAsset == null));
            // No child object is created when the asset is missing.
            return null;
        }

        // The child carries the clip and sits at the serialized Position relative to this object.
        GameObject go = new GameObject("GAF");
        go.transform.parent = base.transform;
        go.transform.localPosition = Position;

        GAFMovieClip clip = go.AddComponent<GAFMovieClip>();

        // Any exception during setup is only logged, and the partly initialized clip is still
        // returned.
        try
        {
            clip.initialize(animationAsset, TimelineID, BakeObjects);

            clip.useCustomDelegate = true;

            clip.customGetResourceDelegate = getResource;

            clip.reload();

            clip.settings.wrapMode = mode;
        }
        catch (Exception e)
        {
            Debug.LogError("catch exception" + e);
        }

        return clip;
    }
}
