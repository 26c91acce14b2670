/*
 * A font asset that maps characters to pixel rectangles in a texture atlas. It stores them as a
 * parallel string of keys and array of rects, since the lookup dictionary has no SerializeField.
 * The dictionary is rebuilt in OnEnable and Apply. Lookups return pixel sizes, or rects divided by
 * the stored texture size. CharInfo bundles one character with its normalized UV rect and its
 * pixel size.
 */
using UnityEngine;
using System.Collections.Generic;

public struct CharInfo{
	public readonly Rect  uv;
	public readonly Vector2 size;
	public readonly char character;

	public CharInfo(char c, Rect uv, Vector2 size){
		this.character = c;
		this.uv = uv;
		this.size = size;
	}
}

public class TextFont : ScriptableObject {

	[SerializeField]
	Material[] _materials;
	Dictionary<char,Rect> _dic;
	[SerializeField]
	int _textureWidth;
	[SerializeField]
	int _textureHeight;
	[SerializeField]
	string _keys = string.Empty;
	[SerializeField]
	Rect[] _values  = new Rect[0];

	/// <summary>
	/// The texture size is serialized with the glyph data, so it survives a reload.
	/// </summary>
	public void Apply(char[] keys, Rect[] values, Material[] materials, int texWidth, int  texHeight){

		this._keys = new string(keys);
		this._values = values;
		this._materials = materials;
		this._textureWidth = texWidth;
		this._textureHeight = texHeight;
		InitDictionary();

	}

	void InitDictionary()
	{
		_dic = new Dictionary<char, Rect> ();
		for(int i = 0; i < _keys.Length; i++)
		{
			// Add throws on a duplicate character, and _values must be at least as long as _keys.
			_dic.Add(_keys[i], _values[i]);
		}
	}

	Dictionary<char,Rect> dic{
		get{
			if(_dic == null)
			{
				InitDictionary();
			}
			return _dic;			
		}
	}

	public string keys{
		get{
			return _keys;
		}
	}

	/// <summary>
	/// Contains, GetSize and GetRatioFrame read _dic directly; they rely on OnEnable or Apply having
	/// built it. GetSize and GetRatioFrame throw for an unknown key.
	/// </summary>
	public bool Contains(char key)
	{
		return _dic.ContainsKey(key);
	}

	public Vector2 GetSize(char key)
	{
		var v = _dic[key];
		return new Vector2(v.width, v.height);
	}

	public CharInfo GetCharInfo(char key){
		return new CharInfo(key, GetRatioFrame(key), GetSize(key));
	}

	public CharInfo[] GetCharInfos(string keys)
	{
		var ret = new CharInfo[keys.Length];
		for(int i = 0; i < ret.Length; i++)
		{
			ret[i] = GetCharInfo(keys[i]);
		}
		return ret;
	}
	public Rect GetRatioFrame(char key){
		var rect = _dic[key];
		// Example: a rect at x 64 and width 32 in a 256-wide texture gives x 0.25 and width 0.125.
		return new Rect(rect.x/this._textureWidth, rect.y/this._textureHeight, rect.width/this._textureWidth , rect.height / this._textureHeight);
	}

	public Material[] materials{
		get{
			return _materials;
		}
	}

	public Shader[] avaliableShaders{
		get{
			var ret = new Shader[materials.Length];
			for(int i = 0; i < materials.Length; ++i){
				ret[i] = materials[i].shader;
			}
			
			return ret;	
		}
	}
	
	public int IndexOf(Shader s){
		for(int i = 0; i < _materials.Length; ++i){
			// Returns the index of the first material whose shader matches, or -1.
			if(_materials[i].shader == s){
				return i;
			}
		}
		
		return -1;
	}

	void OnEnable()
	{
		InitDictionary ();
	}

	/// <summary>
	/// Sums the pixel widths, so the result is the line length with no spacing added between
	/// glyphs.
	/// </summary>
	public static float GetWidth(CharInfo[] chars)
	{
		float w = 0;
		for(int i = 0; i < chars.Length; i++)
		{
			w += chars[i].size.x;
		}
		return w;
	}
}
