/*
 * An asset describing a rectangle of a texture, in pixels, together with the materials that draw
 * it. The Init overloads set the frame to the whole texture. They either take a material or build
 * one per shader with the texture assigned. width and height subtract the padding on both sides,
 * and ratioFrame converts the padded frame into 0..1 texture coordinates.
 */
using UnityEngine;

public class TextureRegion : ScriptableObject {
	[SerializeField]
	Material[] _materials;
	[SerializeField]
	Rect _frame;
	[SerializeField]
	bool _rotated = false;
	[SerializeField]
	int outterPadding = 0;

	public void Init(Material mat){
		this._materials = new Material[1];
		this._materials[0] = mat;
		this._frame = new Rect(0,0,mat.mainTexture.width,mat.mainTexture.height);
	}

	public void Init(Texture tex, Shader[] shaders){
		this._materials = new Material[shaders.Length];
		for(int i = 0; i < this._materials.Length;++i){
			this._materials[i] = new Material(shaders[i]);
			this._materials[i].mainTexture = tex;
		}
		
		this._frame = new Rect(0,0,tex.width,tex.height);
	}

	public void Init(Texture tex, Shader sd){
		
		var m = new Material(sd);
		m.mainTexture = tex;
		this._materials = new Material[1];
		this._materials[0] = m;
		
		this._frame = new Rect(0,0,tex.width,tex.height);
	}

	public int width{
		get{
			// Example: a 64-wide frame with padding 2 reports a width of 60.
			return (int)_frame.width - 2 * outterPadding;
		}
	}

	public int height{
		get{
			return (int)_frame.height  - 2 * outterPadding;
		}
	}

	public Texture texture{
		get{
			// Reads the first material, so it throws when no materials exist.
			return _materials[0].mainTexture;
		}
	}

	public Rect ratioFrame{
		get{
			float x = _frame.x+ outterPadding;
			float y = _frame.y + outterPadding;
			
			// When rotated, height is divided by the texture width and width by the texture
			// height.
			if(_rotated){
				return new Rect(x / texture.width,
				                y / texture.height,
				                height * 1f / texture.width,
				                width * 1f / texture.height);
			}else{
				return new Rect(x / texture.width,
				                y / texture.height,
				                width * 1f / texture.width,
				                height * 1f / texture.height);
			}
			
		}
	}

	public bool isRotated{
		get {
			return _rotated;
		}
	}

	public bool hasMaterials{
		get{
			return _materials != null;
		}
	}
	
	public int materialCount{
		get{
			return _materials.Length;
		}
	}

	public Material GetMaterial(int index)
	{
		return _materials[index];
	}

	/// <summary>
	/// The first match wins, and the result is null when no material uses the shader.
	/// </summary>
	public Material FindMaterial(Shader s){
		for(int i = 0; i < _materials.Length; ++i){
			if(_materials[i].shader == s){
				return _materials[i];
			}
		}
		
		return null;
	}

	public int IndexOf(Shader s){
		for(int i = 0; i < _materials.Length; ++i){
			if(_materials[i].shader == s){
				return i;
			}
		}
		
		return -1;
	}
}
