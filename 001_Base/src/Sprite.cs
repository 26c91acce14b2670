/*
 * Shows one TextureRegion on a quad. SetImageRegion takes a material from the region, writes the
 * region's normalized frame as UVs, and sets both the mesh and the Rectangle to the region's size.
 * A null region clears all three. Shader switching looks up the wanted shader among the region's
 * materials and applies that index. Refresh applies the current region again in Awake and, in the
 * editor, in OnEnable. InstantiateDeep clones the whole object tree and calls Exclusive on the
 * cloned meshes.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("2D/Sprite")]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(RectMesh))]
[RequireComponent(typeof(Rectangle))]
public class Sprite : BaseMonoBehaviour {


    private RectMesh _meshWrapper;


    [SerializeField][HideInInspector]
    private TextureRegion   _imageRegion;


    #region Accessors

    public Texture  texture
    {
        get { return renderer.sharedMaterial.mainTexture; }
    }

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

    public Shader   shader
    {
        get { return renderer.sharedMaterial == null?null:renderer.sharedMaterial.shader; }
    }

    public string ImageRegionKey
    {
        get { return _imageRegion.name; }
    }

    /// <summary>
    /// Sets the image region.
    /// </summary>
    /// <param name='region'>
    /// Region.
    /// </param>
    public void SetImageRegion(TextureRegion region)
    {
        if (region == null)
        {
            SetImageRegionToNull();
            return ;
        }
        // The first region uses material 0. Later regions look up the current shader, so swapping
        // frames keeps the chosen shader. An index of -1 or one past the end falls back to 0 in
        // the overload.
        if (imageRegion == null)
        {
            SetImageRegion(region, 0);
        }
        else
        {
            int index = region.IndexOf(shader);
            SetImageRegion(region, index);
        }
    }

    public void SetImageRegionToNull()
    {
        // Clearing when already cleared returns at once, so Refresh on an empty sprite does
        // nothing.
        if (_imageRegion == null)
        {
            return;
        }
        _imageRegion = null;

        renderer.sharedMaterial = null;

        meshWrapper.SetSize(0,0);
        meshWrapper.SetUV(0,0,0,0,false);
        rectangle.Size = Vector2.zero;
    }

    public void SetImageRegion(TextureRegion region, int materialIndex)
    {
        if (region == null)
        {
            SetImageRegionToNull();
            return ;
        }
        // Out-of-range indices fall back to 0. For example, with 3 materials, 5 or -1 becomes 0.
        if (materialIndex > region.materialCount - 1 || materialIndex < 0)
            materialIndex = 0;

        _imageRegion = region;

        // This assigns sharedMaterial, while ChangeShaderTo assigns renderer.material.
        renderer.sharedMaterial = region.GetMaterial(materialIndex);

        Rect uvFrame = region.ratioFrame;
        meshWrapper.SetUV(uvFrame.x, uvFrame.y, uvFrame.width, uvFrame.height, region.isRotated);

        meshWrapper.SetSize(region.width, region.height);
        rectangle.Size = new Vector2(region.width, region.height);
    }

    public void ChangeShaderTo(int index)
    {
        renderer.material = imageRegion.GetMaterial(index);
    }

    public bool ChangeShaderTo(string shaderName)
    {
        if (imageRegion == null)
        {
            return false;
        }
		Shader shader = Shader.Find(shaderName);
		if (shader == null)
        {
            return false;
        }
        // An index below zero means the region has no material with that shader.
        int index = imageRegion.IndexOf(shader);

        if (index < 0)
        {
            return false;
        }

        ChangeShaderTo(index);
        return true;
    }

    public Shader[]   avaliableShaders
    {
        get { 
            if (_imageRegion == null)
            {
                return null; 
            }
            // The shaders are listed in material order, so entry i matches ChangeShaderTo(i).
            Shader[] shaders = new Shader[_imageRegion.materialCount];
            for (int i = 0; i < shaders.Length; i++)
            {
                shaders[i] = _imageRegion.GetMaterial(i).shader;
            }

            return shaders;
        }
    }

    public TextureRegion imageRegion
    {
        get { return _imageRegion;}
    }
    #endregion


    public void Refresh()
    {
        // Refresh applies the stored region again. When there is none, it ends in
        // SetImageRegionToNull's early return.
        SetImageRegion(imageRegion);
    }

    #region Initialized

    void Awake()
    {
        Refresh();
    }

    void OnEnable()
    {
        // In the editor this rebuilds the quad whenever the component is enabled.
        if (Application.isEditor)
        {

            //need refresh
            Refresh();
        }
    }

    void Enable()
    {
        Mesh quad = meshWrapper.mesh;
    }

	[ContextMenu("DebugPrint")]
	public void DebugPrint()
    {

    }
	#endregion

    public Sprite InstantiateDeep()
    {
        GameObject obj = GameObject.Instantiate(gameObject) as GameObject;
        // Each transform of the clone is visited, and Exclusive is called on any RectMesh or
        // TextMeshWrapper found there.
        Utils.Traversal(obj.transform, delegate(Transform item) {
            RectMesh mesh = item.GetComponent<RectMesh>();
            if (mesh != null) {
                mesh.Exclusive();
            }


            TextMeshWrapper textMesh = item.GetComponent<TextMeshWrapper>();
            if (textMesh != null) {
                textMesh.Exclusive();
            }

        }, true);
        return obj.GetComponent<Sprite>();
    }

    public static Sprite    CreateSprite(TextureRegion image)
    {
        // The new GameObject is named after the region.
        GameObject obj = new GameObject(image.name);
        Sprite sprite = obj.AddComponent<Sprite>();
        sprite.SetImageRegion(image);
        return sprite;
    }
}
