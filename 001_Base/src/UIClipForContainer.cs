/*
 * Ties a UIContainer's children to shader changes. Items added to the container are sent
 * ChangeShaderTo with a shader name, and removed items are sent ChangeShaderTo(0). When the
 * Rectangle is resized, the RectMesh is given the same size. EnsureInit subscribes these handlers
 * once.
 */
using UnityEngine;

[RequireComponent(typeof(UIContainer))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(RectMesh))]
public class UIClipForContainer : BaseMonoBehaviour 
{

    /// <summary>
    /// If UIContainer contains sub UIContainer, hormally use lightmask(border) to mask
    /// </summary>
    public bool isLightMask;
    #region SetupContainer

    #region Accessors
    private RectMesh _meshWrapper;
    
    /// <summary>
    /// Gets the mesh wrapper.
    /// </summary>
    /// <value>
    /// The mesh.
    /// </value>
    public RectMesh meshWrapper
    {
        get
        {
            if (_meshWrapper == null)
            {
                _meshWrapper = GetComponent<RectMesh>();
            }
            return _meshWrapper;
        }
    }
    #endregion

    #endregion
    #region DrowHierarchy

    bool    _hasInited;
    void Awake()
    {
        //ensure container inited after clip setup.
        EnsureInit();
    }

    public static void BroadcastChangeShaderToZGreater(GameObject o)
    {
        // DontRequireReceiver lets objects without a ChangeShaderTo method ignore the message. The
        // string argument reaches the overloads that take a shader name.
        o.BroadcastMessage("ChangeShaderTo", "Lantevan2D/TransColorZGreater", SendMessageOptions.DontRequireReceiver);
    }
    public void     EnsureInit()
    {
        // The flag stops handlers from being subscribed twice if EnsureInit is called again.
        if (!_hasInited)
        {
            UIContainer container = GetComponent<UIContainer>();
            container.delegateOnChildAdded += (item)=> BroadcastChangeShaderToZGreater(item);
            // The int argument reaches ChangeShaderTo(int), which restores material index 0.
            container.delegateOnChildRemoved += (item)=>item.BroadcastMessage("ChangeShaderTo", 0, SendMessageOptions.DontRequireReceiver);
            rectangle.delegateOnSizeChange += delegate(Vector2 size){
                meshWrapper.SetSize(size.x, size.y);
            };
            _hasInited = true;
        }
    }
    #endregion

}
