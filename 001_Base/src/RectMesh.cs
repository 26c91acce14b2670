/*
 * Builds a single quad mesh on the GameObject's MeshFilter and keeps it in step with the
 * serialized size, solid color or two-color gradient, UV rectangle and a cropping Part. The mesh
 * getter lazily adopts the filter's shared mesh or creates one, then replays the stored size,
 * colors, UVs and triangles, so saved settings rebuild the geometry. Each setter stores its value
 * first and then rewrites vertices, UVs or colors through the mesh property. Part is a 0..1
 * fraction of the rect that crops the geometry and the texture area together.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class RectMesh : MonoBehaviour {
	private Mesh _mesh;
	
	[SerializeField,HideInInspector]
	private bool _isColorGradual;
	[SerializeField,HideInInspector]
	private GradientDirection _gradientDiraction;
	
	[HideInInspector]
	public Gradient gradient = new Gradient();
	public bool hasUV;

	[HideInInspector,SerializeField]
	private Rect _part = new Rect(0,0, 1,1);

	[SerializeField,HideInInspector]
	private Vector2 _originalSize = new Vector2(0,0);

	[HideInInspector, SerializeField]
	private Rect _originalUV = new Rect(0, 0, 1, 1);

	[SerializeField,HideInInspector]
	private Color _color = Color.white;
	
	[HideInInspector,SerializeField]
	private Vector2 _scaleFactor = Vector2.one;

	[SerializeField]
	private bool _uvRotated = false;
	
	private float _zOffset = 0;

	public Mesh mesh{
		get{
			// Only the first access builds. _mesh is assigned before SetSize and the others call
			// mesh again, so those nested calls return it without recursing.
			if(_mesh == null){
				var mf = GetComponent<MeshFilter>();
				if(mf.sharedMesh == null){
					_mesh = new Mesh();
				}else{
					_mesh = mf.sharedMesh;
				}
				
				SetSize(_originalSize.x, _originalSize.y);
				if(_isColorGradual){
					ApplyGradient();
				}else{
					Color = _color;
				}
				
				if(hasUV){
					SetUV(_originalUV.x,_originalUV.y,_originalUV.width,_originalUV.height,_uvRotated);
				}
				// The vertices run bottom-left, bottom-right, top-right, top-left, so triangles
				// 0-3-1 and 1-3-2 cover the quad.
				_mesh.triangles = new int[6]{0,3,1,1,3,2};
				mf.mesh = _mesh;
			}
			
			return _mesh;
		}
	}

	public Vector2 OrginalSize{
		get{
			return _originalSize;
		}
	}
	
	/// <summary>
	/// _originalSize keeps the unscaled size so zOffset, ScaleFactor and Part can rebuild from it.
	/// Example: width 100, scale 1 and part x 0..0.5 give left -50 and right 0.
	/// </summary>
	public void SetSize(float width, float height){
		_originalSize.Set(width,height);
		width *= _scaleFactor.x;
		height *= _scaleFactor.y;
		
		float halfWidth = width/2f;
		float halfHeight = height/2f;

		float left = width * _part.xMin - halfWidth;
		float right = width * _part.xMax - halfWidth;
		float top = height * _part.yMax - halfHeight ;
		float bottom = height * _part.yMin - halfHeight;
		
		mesh.vertices = new Vector3[4]{
			new Vector3(left,bottom, _zOffset),
			new Vector3(right,bottom, _zOffset),
			new Vector3(right,top, _zOffset),
			new Vector3(left,top, _zOffset)
		};
		
		mesh.RecalculateBounds();
	}

	public void SetUV(float x , float y , float w ,float h, bool uvRotated = false){
		hasUV = true;
		_originalUV.Set(x,y,w,h);
		
		// Measures the region from the top edge: y 0.1 with h 0.2 becomes 0.7.
		y = 1 - y - h;
		_uvRotated = uvRotated;
		// In a rotated region, Part's y range maps along u and its x range runs reversed along v.
		// The corner order also shifts by one.
		if (uvRotated) {
			float left = x + w * _part.yMin;
			float right = x + w * _part.yMax;
			float bottom = y + h * (1 - _part.xMax);
			float top = y + h * (1 - _part.xMin);
			mesh.uv = new Vector2[4]{
				new Vector2(left,top),
				new Vector2(left,bottom),
				new Vector2(right,bottom),
				new Vector2(right,top)
			};		
		} else {
			
			float left = x + w * _part.xMin;
			float right = x + w * _part.xMax;
			float bottom = y + h * _part.yMin;
			float top = y + h * _part.yMax;
			
			mesh.uv = new Vector2[4]{
				new Vector2(left,bottom),
				new Vector2(right,bottom),
				new Vector2(right,top),
				new Vector2(left,top)
			};
		}
	}

	public float zOffset{
		get{
			return _zOffset;
		}
		set{
			_zOffset = value;
			SetSize(_originalSize.x, _originalSize.y);
		}
	}

	public Vector2 ScaleFactor{
		get{
			return _scaleFactor;
		}
		set{
			_scaleFactor = value;
			SetSize(_originalSize.x, _originalSize.y);
		}
	}

	public GradientDirection gradientDirection{
		get{
			return _gradientDiraction;
		}
		
		set{
			_gradientDiraction = value;
			ApplyGradient();
		}
	}

	public void ApplyGradient(){
		if (_gradientDiraction == GradientDirection.HORIZONTAL) {
			var c1 = gradient.Evaluate(0);
			var c2 = gradient.Evaluate(1);
			mesh.colors = new Color[4]{c1,c2,c2,c1};
		} else {
			var c1 = gradient.Evaluate(0);
			var c2 = gradient.Evaluate(1);
			mesh.colors = new Color[4]{c2,c2,c1,c1};
		}
	}

	public void ApplyGradient(Color c1 ,Color c2){
		if (_gradientDiraction == GradientDirection.HORIZONTAL) {
			mesh.colors = new Color[4]{c1,c2,c2,c1};
		} else {
			mesh.colors = new Color[4]{c2,c2,c1,c1};
		}
	}

	public bool isColorGradual{
		get{
			return _isColorGradual;
		}
		set{
			_isColorGradual = value;
			if(value){
				ApplyGradient();
			}else{
				Color = _color;
			}
		}
	}

	public Color Color{
		get{
			return _color;
		}
		set{
			_color = value;			
			if(_isColorGradual){
				return;
			}
			mesh.colors = new Color[4]{_color,_color,_color,_color};
		}
	}
	
	public Rect Part{
		get{
			return _part;
		}
		set{
			// Part is clipped to the unit square, and a part lying wholly outside becomes an empty
			// rect, which collapses the quad.
			_part = Utils.Intersects(value,new Rect(0,0,1,1)) ;
			
			SetSize(_originalSize.x, _originalSize.y);
			
			if(mesh.uv != null){
				SetUV(_originalUV.xMin, 
				      _originalUV.yMin,
				      _originalUV.width,
				      _originalUV.height,
				      _uvRotated);			
			}
		}
	}

	public Mesh SharedMesh{
		get{
			return _mesh;
		}
	}
	
	[ContextMenu("UniqueMesh")]
	public void Exclusive(){
		// Copies the current mesh, so later edits no longer reach the mesh it shared.
		_mesh = Object.Instantiate(mesh) as Mesh;
		_mesh.name = string.Empty;
		GetComponent<MeshFilter>().mesh = _mesh;
	}

	/// <summary>
	/// Reading mesh forces the lazy build, so the quad exists from Awake on.
	/// </summary>
	void Awake(){
		var m = this.mesh;
	}
}
