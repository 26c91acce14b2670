/*
 * Builds a text mesh on the GameObject's MeshFilter from lines of glyphs, taking either the
 * project's CharInfo from TextFont or Unity's CharacterInfo. Each UpdateMesh call measures all
 * lines, then places one quad per glyph, line by line, using the alignment settings and
 * lineHeight. It then clears the mesh and writes vertices, UVs, solid or gradient colors and
 * triangles. Color and isColorGradual recolor the existing quads, counting them as vertexCount /
 * 4. _originalSize records the widest line and the total height, which callers read through
 * LocalSize.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class TextMeshWrapper : MonoBehaviour {
	public enum HorizontalAlign{
		Left,
		Middle,
		Right,
		/// <summary>
		/// The lowercase names and Center are aliases that share the values of Left, Middle and
		/// Right.
		/// </summary>
		left = Left, Center = Middle, center = Middle, right = Right,
	}

	public enum VerticalAlign{
		Top,
		Middle,
		Bottom,
	}

	private Mesh _mesh;

	[SerializeField,HideInInspector]
	private bool _isColorGradual;
	
	[HideInInspector]
	public Gradient gradient;

	public HorizontalAlign horizontalAlign;
	public VerticalAlign verticalAlign;
	public bool dynamic = true;
	[SerializeField,HideInInspector]
	private Vector2 _originalSize = new Vector2(0,0);
	
	[SerializeField,HideInInspector]
	private Color _color = Color.white;
	public int lineHeight = 30;

	public Mesh mesh{
		get{
			// On first access it reuses the filter's shared mesh or creates one, then replaces any
			// null arrays with empty ones.
			if(_mesh == null){
				var mf = GetComponent<MeshFilter>();
				_mesh = mf.sharedMesh;
				if(_mesh == null)
				{
					_mesh = new Mesh();
					mf.mesh = _mesh;
				}

				if(dynamic)
				{
					_mesh.MarkDynamic();
				}

				if(_mesh.vertices == null)
				{
					_mesh.vertices = new Vector3[0];
				}

				if(_mesh.uv == null)
				{
					_mesh.uv = new Vector2[0];
				}

				if(_mesh.colors == null)
				{
					_mesh.colors = new Color[0];
				}

				if(_mesh.triangles == null)
				{
					_mesh.triangles = new int[0];
				}				
			}
			return _mesh;
		}
	}

	public Vector2 LocalSize{
		get{
			return _originalSize;
		}
	}

	public void UpdateMesh(params CharInfo[][] chars)
	{
		Vector2 startPos = Vector2.zero;		
		var count = 0;
		_originalSize.Set(0, 0);
		for (int i = 0; i < chars.Length; ++i) {
			count += chars[i].Length;
			float w = TextFont.GetWidth (chars[i]);

			if (w > _originalSize.x) {
				_originalSize.x = w;
			}
		}

		// The height is line count times lineHeight, and Abs keeps it positive when lineHeight is
		// negative.
		_originalSize.y = Mathf.Abs (chars.Length * lineHeight);

		var vertices = new Vector3[count * 4];
		var uvs = new Vector2[count * 4];

		int start = 0;

		// Example: 3 lines at lineHeight 30 start at y -90 for Bottom and -45 for Middle, while
		// Top starts at 0.
		switch (verticalAlign) {
		case VerticalAlign.Bottom:
			startPos.y = -chars.Length * lineHeight;
			break;
		case VerticalAlign.Middle:
			startPos.y = -chars.Length * lineHeight / 2;
			break;
		case VerticalAlign.Top:
			break;
		}

		// The y position grows by lineHeight after each line, so the first line sits lowest.
		for (int i = 0; i < chars.Length; ++i) {
			// Left keeps startPos.x at 0, while Middle and Right reset it for each line to minus
			// half or minus the full line width. The helper receives startPos by value, so glyph
			// advances never carry over to the next line.
			switch(horizontalAlign){
			case HorizontalAlign.Left:
				break;
			case HorizontalAlign.Middle:
				startPos.x = -TextFont.GetWidth(chars[i])/2f;
				break;
			case HorizontalAlign.Right:
				startPos.x = -TextFont.GetWidth(chars[i]);
				break;
			}
			// start counts the glyphs already written, so start * 4 is this line's first vertex
			// slot.
			UpdateCharInfoToArray (chars [i], startPos, vertices, uvs, start * 4);
			start += chars [i].Length;
			startPos.y += lineHeight;
		}

		var indices = CreateIndices (count);

		// Clear comes first, so shrinking the vertex array does not conflict with the old
		// triangles.
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = uvs;		
		if(_isColorGradual)
		{
			ApplyGradient();		
		}else{
			mesh.colors = CreateColor (count, _color);
		}
		// Triangles are set last, once every vertex they index exists.
		mesh.triangles = indices;
	}

	int GetWidth(CharacterInfo[] chars)
	{
		float w = 0;
		for (int i = 0; i < chars.Length; ++i) {
			w += chars[i].width;
		}
		// Truncates the summed widths to an int, and Middle alignment then halves it with integer
		// division: a 15-pixel line starts at -7.
		return (int)w;
	}
	
	public void UpdateMesh(params CharacterInfo[][] chars)
	{
		Vector2 startPos = Vector2.zero;		
		var count = 0;
		_originalSize.Set(0, 0);
		for (int i = 0; i < chars.Length; ++i) {
			count += chars[i].Length;
			float w = GetWidth (chars[i]);
			
			if (w > _originalSize.x) {
				_originalSize.x = w;
			}
		}
		
		_originalSize.y = Mathf.Abs (chars.Length * lineHeight);
		
		var vertices = new Vector3[count * 4];
		var uvs = new Vector2[count * 4];
		
		int start = 0;
		
		switch (verticalAlign) {
		case VerticalAlign.Bottom:
			startPos.y = -chars.Length * lineHeight;
			break;
		case VerticalAlign.Middle:
			startPos.y = -chars.Length * lineHeight / 2;
			break;
		case VerticalAlign.Top:
			break;
		}
		
		for (int i = 0; i < chars.Length; ++i) {
			switch(horizontalAlign){
			case HorizontalAlign.Left:
				break;
			case HorizontalAlign.Middle:
				startPos.x = -GetWidth(chars[i])/2;
				break;
			case HorizontalAlign.Right:
				startPos.x = -GetWidth (chars [i]);
				break;
			}
			UpdateNativeCharInfoToMesh (chars[i], startPos, vertices, uvs, start * 4);
			start += chars [i].Length;
			startPos.y += lineHeight;
		}
		
		var indices = CreateIndices (count);
		
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = uvs;		
		if(_isColorGradual)
		{
			ApplyGradient();		
		}else{
			mesh.colors = CreateColor (count, _color);
		}		
		mesh.triangles = indices;
	}

	/// <summary>
	/// Each quad gets two triangles over its vertices 0-3-1 and 1-3-2. For example, quad 1 uses
	/// 4,7,5 and 5,7,6.
	/// </summary>
	int[] CreateIndices(int size){
		var indices = new int[size * 6];
		for (int i = 0; i < size; ++i)
		{
			indices [6 * i] = 4 * i;
			indices [6 * i + 1] = 4 * i + 3;
			indices [6 * i + 2] = 4 * i + 1;
			
			indices [6 * i + 3] = 4 * i + 1;
			indices [6 * i + 4] = 4 * i + 3;
			indices [6 * i + 5] = 4 * i + 2;
		}

		return indices;
	}

	Color[] CreateColor(int size, Color color){
		var colors = new Color[size * 4];
		for(int i = 0 ; i < size; i++){
			colors[4*i] = color;
			colors[4*i+1] = color;
			colors[4*i+2] = color;
			colors[4*i+3] = color;
		}	

		return colors;
	}

	public Color[] CreateColorGradual(int size){
		var c1 = gradient.Evaluate(0);
		var c2 = gradient.Evaluate(1);
		var colors = new Color[size * 4];
		for(int i = 0 ; i < size; i++){
			// In each quad, the first two vertices take the end color Evaluate(1) and the last two
			// take the start color.
			colors[4*i] = c2;
			colors[4*i+1] = c2;
			colors[4*i+2] = c1;
			colors[4*i+3] = c1;
		}
		
		return colors;
	}

	void UpdateCharInfoToArray(CharInfo[] info, Vector2 startPos, Vector3[] vertices, Vector2[] uvs, int  index)
	{

		for (int i = 0; i < info.Length; ++i) {
			var size = info[i].size;
			var rect = info [i].uv;

			var l = startPos.x;
			var r = startPos.x + size.x;
			// The quad hangs down from startPos.y, with its top at the line's y and its bottom one
			// glyph height below.
			var b = startPos.y - size.y;
			var t = startPos.y;

			vertices[index + 4 * i] = new Vector3(l,b,0);
			vertices[index + 4 * i + 1] = new Vector3(r,b,0);
			vertices[index + 4 * i + 2] = new Vector3(r,t, 0);
			vertices[index + 4 * i + 3] = new Vector3(l,t, 0);
			
			var uv_l = rect.xMin;
			var uv_r = rect.xMax;
			// V is 1 - y of the rect, so the bottom vertices take 1 - yMax and the top ones take 1
			// - yMin.
			var uv_t = 1 - rect.yMax;
			var uv_b = 1 - rect.yMin;

			uvs[index+ 4 * i ] = new Vector2(uv_l,uv_t);
			uvs[index+ 4 * i + 1 ] = new Vector2(uv_r,uv_t);
			uvs[index+ 4 * i + 2 ] = new Vector2(uv_r,uv_b);
			uvs[index+ 4 * i + 3 ] = new Vector2(uv_l,uv_b);
			
			// Advances by the glyph width. Because startPos is a copy, the caller's value is
			// unchanged.
			startPos.x += size.x;
		}
	}

	public void UpdateNativeCharInfoToMesh(CharacterInfo[] info, Vector2 startPos, Vector3[] vertices, Vector2[] uvs, int  index)
	{
		for (int i = 0; i < info.Length; ++i) {
			// For unflipped glyphs, vert places the quad relative to the pen. The uv rect is
			// flipped in y twice, and the flips cancel, so uv_b ends as rect.yMin and uv_t as
			// rect.yMax.
			if(!info[i].flipped) {

				var vert = info[i].vert;
				var rect = info [i].uv;
				var uvrect = new Rect (rect.x, 1-rect.y - rect.height, rect.width, rect.height);

				var l = startPos.x + vert.xMin;
				var r = startPos.x + vert.xMax;
				var t = startPos.y + vert.yMax;
				var b = startPos.y + vert.yMin;
				
				vertices[index + 4 * i] = new Vector3(l,t,0);
				vertices[index + 4 * i + 1] = new Vector3(r,t,0);
				vertices[index + 4 * i + 2] = new Vector3(r,b, 0);
				vertices[index + 4 * i + 3] = new Vector3(l,b, 0);
				
				var uv_l = uvrect.xMin;
				var uv_r = uvrect.xMax;
				var uv_b = 1 - uvrect.yMax;
				var uv_t = 1 - uvrect.yMin;
					
				uvs[index+ 4 * i ] = new Vector2(uv_l,uv_b);
				uvs[index+ 4 * i + 1 ] = new Vector2(uv_r,uv_b);
				uvs[index+ 4 * i + 2 ] = new Vector2(uv_r,uv_t);
				uvs[index+ 4 * i + 3 ] = new Vector2(uv_l,uv_t);
				
				startPos.x += info[i].width;
			}else{
				var vert = info[i].vert;
				var rect = info [i].uv;
				var uvrect = new Rect (rect.x, 1-rect.y, rect.width,-rect.height);
				
				var l = startPos.x + vert.xMin;
				var r = startPos.x + vert.xMax;
				var t = startPos.y + vert.yMax;
				var b = startPos.y + vert.yMin;
				
				vertices[index + 4 * i] = new Vector3(l,t,0);
				vertices[index + 4 * i + 1] = new Vector3(r,t,0);
				vertices[index + 4 * i + 2] = new Vector3(r,b, 0);
				vertices[index + 4 * i + 3] = new Vector3(l,b, 0);
				
				var uv_l = uvrect.xMin;
				var uv_r = uvrect.xMax;
				var uv_b = 1 - uvrect.yMax;
				var uv_t = 1 - uvrect.yMin;
				
				uvs[index+ 4 * i + 1 ] = new Vector2(uv_l,uv_b);
				uvs[index+ 4 * i + 2 ] = new Vector2(uv_r,uv_b);
				uvs[index+ 4 * i + 3 ] = new Vector2(uv_r,uv_t);
				uvs[index+ 4 * i  ] = new Vector2(uv_l,uv_t);
				
				startPos.x += info[i].width;
			}
		}
	}

	public void ApplyGradient()
	{
		// Counts quads from vertexCount, so it recolors whatever text the mesh holds now.
		mesh.colors = CreateColorGradual (mesh.vertexCount / 4);
	}

	public bool isColorGradual{
		get{
			return _isColorGradual;
		}

		set
		{
			_isColorGradual = value;
			if(value){
				ApplyGradient();
			}else{
				Color = _color;
			}
		}
	}
	public Color Color
	{
		get{
			return _color;
		}

		set
		{
			_color = value;
			if(_isColorGradual){
				return;
			}
			// Skipped while the gradient is on. The color is still stored and is reapplied when
			// isColorGradual turns off.
			mesh.colors = CreateColor (mesh.vertexCount / 4, value);
		}
	}

	[ContextMenu("Exclusive")]
	public void Exclusive(){
		// Copies the mesh, so later edits no longer reach the mesh it was shared with.
		_mesh = Object.Instantiate(mesh) as Mesh;
		_mesh.name = string.Empty;
		GetComponent<MeshFilter>().mesh = _mesh;
	}
}
