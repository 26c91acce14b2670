/*
 * Shows a rectangle whose RectMesh and Rectangle sizes are kept equal, and hides the renderer
 * while the visible Part has zero area.
 */
using UnityEngine;

[AddComponentMenu("2D/RGBA_Rectangle")]
[RequireComponent(typeof(Rectangle))]
[RequireComponent(typeof(RectMesh))]
[RequireComponent(typeof(MeshRenderer))]
public class RGBARectangle : BaseMonoBehaviour {
    private RectMesh _meshWrapper;

    private void Reset()
    {
        // When the component is reset in the editor, a material is loaded from Resources by path.
        renderer.material = Resources.Load("Materials/PrimativeMaterial", typeof(Material)) as Material;
    }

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

    public void SetSize(float x, float y)
    {
        meshWrapper.SetSize(x, y);
        rectangle.Size = new Vector2(x,y);
    }

    public Rect Part
    {
        get { return meshWrapper.Part; }
        set { 

            // An unchanged value returns early, so the renderer is not touched.
            if (Part == value) {
                return;
            }

            meshWrapper.Part = value;

            // A zero width or height disables the renderer, and any non-empty Part turns it back
            // on.
            if (Part.width == 0 || Part.height == 0)
            {
                renderer.enabled = false;
            }
            else
            {
                if (renderer.enabled == false)
                {
                    renderer.enabled = true;
                }
            }

            
        }
    }

}
