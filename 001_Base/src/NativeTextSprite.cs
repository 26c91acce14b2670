/*
 * Draws a string with a dynamic Unity Font and can add an outline made of copies of itself.
 * Setting text splits it into lines, asks the font to render each glyph into its texture, collects
 * one CharacterInfo per character and passes the 2D array to TextMeshWrapper.UpdateMesh. The new
 * text is then copied to any outline children and delegateOnChangeText is raised. When the font
 * rebuilds its texture, the mesh is rebuilt at once if the sprite is visible; otherwise it is
 * marked dirty and rebuilt in OnBecameVisible. The outline is four child NativeTextSprites placed
 * at diagonal offsets, drawn in one colour and always showing the parent's text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("Sprite/NativeTextSprite")]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(TextMeshWrapper))]
public class NativeTextSprite : MonoBehaviour {

    public event Action delegateOnChangeText;

    private TextMeshWrapper _textMeshWrapper;
    [SerializeField]
    private Font    _font;
 
    [SerializeField]
    private string  _text = string.Empty;

    [SerializeField]
    public bool _needOutline = false;

    [SerializeField]
    public Color _outlineColor = new Color(1,1,1,1);

    [SerializeField]
    public float _outlineWidth = 1;

    void Awake()
    {
        if (_font != null) {
            // This subscription lets the mesh fetch glyph data again after the font texture
            // changes. OnDestroy removes it.
            _font.textureRebuildCallback += OnFontTextureRebuild;
        }
        // The self-assignment runs the setter, which builds the mesh from the serialized text. It
        // does nothing while the font is null.
        text = text;
    }

    void OnBecameVisible()
    {

        if (Application.isPlaying)
        {
            // _isDirty starts as true, so the first time the sprite becomes visible in play mode
            // it rebuilds once, even if no texture rebuild has happened.
            if (_isDirty)
            {
                text = text;
                _isDirty = false;
            }
        }

    }

    bool _isDirty = true;

    void OnDestroy()
    {
        if (_font != null) {
            _font.textureRebuildCallback -= OnFontTextureRebuild;
        }
    }

    void OnFontTextureRebuild()
    {
        // A hidden sprite only records the change, so the rebuild waits until OnBecameVisible.
        if (renderer.isVisible) {
            text = text;
        }else {
            _isDirty = true;
        }
    }

    void Start()
    {
        // The outline is created here from the serialized settings. AddOutline creates children
        // with _needOutline false, so their own Start does not add outlines of their own.
        if (_needOutline)
        {
            AddOutline(_outlineColor, _outlineWidth);
        }
    }

    /// <summary>
    /// This holds one row per text line and one entry per character. It stays null until text is
    /// set with a font, and CaculateHeight and CalculateWidth read it.
    /// </summary>
    CharacterInfo[][] charaInfos;

    #region Accessors

    /// <summary>
    /// Text mesh.
    /// </summary>
    public TextMeshWrapper textMesh
    {
        get {
            if(_textMeshWrapper == null)
                _textMeshWrapper = GetComponent<TextMeshWrapper>();
            return _textMeshWrapper; 
        }
    }

    public Shader   shader
    {
        get { return renderer.sharedMaterial == null?null:renderer.sharedMaterial.shader; }
    }

    public Font font
    {
        get { return _font; }
        set { 
            _font = value;
            // This assigns the font's material to the renderer. Because the getter is read, the
            // assigned font must not be null.
            renderer.material = _font.material;

        }   
    }

    
    public float CaculateHeight()
    {
        if (charaInfos == null)
            return 0;

        // Height is the line count times the absolute line height. For example, a lineHeight of
        // -20 over 3 lines gives 60, whatever the sign of lineHeight.
        return Mathf.Abs(textMesh.lineHeight) * charaInfos.GetLength(0);
    }

    public float CalculateWidth(int xStart, int XCount, int yIndex)
    {
        if (charaInfos == null)
            return 0;

        float width = 0;
        // The end is clamped to the line length. For example, on a 5-character line with xStart 2
        // and XCount 10, characters 2 to 4 are summed. yIndex is used unchecked, so it must be a
        // valid line.
        int count = xStart + XCount > charaInfos[yIndex].Length ? charaInfos[yIndex].Length : xStart + XCount;

        for (int x = xStart; x < count; x++)
        {
            width += charaInfos[yIndex][x].width;
        }

        return width;
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>
    /// The text.
    /// </value>
    public string   text
    {
        get {   return _text;   }
        set {
            // Without a font the value is dropped and _text keeps its old content.
            if(font == null)
                return ;
            // A null value becomes empty, which still gives one line with no characters.
            _text = value == null?string.Empty:value;

			// StringSplitOptions.None keeps blank lines, so "a\n\nb" gives three rows and blank
			// lines count toward the height.
			string[] strs = _text.Split(new String[]{"\n"}, StringSplitOptions.None);    
            charaInfos = new CharacterInfo[strs.Length][];
            for (int i = 0; i < strs.Length; i++)
            {
                charaInfos[i] = new CharacterInfo[strs[i].Length];
                  
                // The whole line is requested first. The loop below asks again for any character
                // the font still lacks before reading its info.
                font.RequestCharactersInTexture(strs[i]);

                for (var j = 0; j < strs[i].Length; ++j)
                {
                      
                    if (!_font.HasCharacter(strs[i][j]))
                    {
                        _font.RequestCharactersInTexture(strs[i][j].ToString());
                    }
                    _font.GetCharacterInfo(strs[i][j], out charaInfos[i][j]);
                }
            }

            textMesh.UpdateMesh(charaInfos);

            if (_children != null)
            {
                foreach (var child in _children)
                {
                    // Each outline child is set to the same string, so outline and text stay in
                    // step.
                    child.text = _text;
                }
            }

            if(delegateOnChangeText != null) {  delegateOnChangeText(); }
        }
    }

    List<NativeTextSprite> _children;

    public void     ClearChildren()
    {
        // Only the references are dropped. The child GameObjects stay under this transform but
        // stop receiving text updates.
        _children = null;
    }
    public void     AddOutline(Color outlineColor, float outlineWidth = 1)
    {

        // The offsets are the four diagonal corners at z 0.1. For example, a width of 1 gives
        // (1,1), (1,-1), (-1,-1) and (-1,1).
        Vector3[] posArray = new Vector3[] 
        {
            new Vector3(outlineWidth, outlineWidth, 0.1f),                  //right top
            new Vector3(outlineWidth, -1 * outlineWidth, 0.1f),              //right bottom
            new Vector3(-1 * outlineWidth, -1 * outlineWidth, 0.1f),         //left bottom
            new Vector3(-1 * outlineWidth, outlineWidth, 0.1f)              //left top

        };
        if (_children != null)
        {
            SetOutlineColor(outlineColor, outlineWidth);
        }

        // The list is always replaced, and four new children are created on each call.
        _children = new List<NativeTextSprite>();
        for (int i = 0; i < 4; i++)
        {
            GameObject childGo = new GameObject("child");
            NativeTextSprite child = childGo.AddComponent<NativeTextSprite>();
            // Font, alignment, dynamic flag, line height and colour are copied before the text is
            // set, so the child's first mesh is built with the parent's layout.
            child.font = font;
            child.gameObject.transform.parent = transform;
            child.transform.localPosition = posArray[i];
            child.transform.localScale = UnityEngine.Vector3.one;
            child.textMesh.horizontalAlign = textMesh.horizontalAlign;
            child.textMesh.verticalAlign = textMesh.verticalAlign;
            child.textMesh.dynamic = textMesh.dynamic;
            child.textMesh.lineHeight = textMesh.lineHeight;
            child.textMesh.Color = outlineColor;
            child.text = text;
            
            _children.Add(child);
        }

    }

    void SetOutlineColor(Color outlineColor, float outlineWidth)
    {
        Vector3[] posArray = new Vector3[] 
        {
            new Vector3(outlineWidth, outlineWidth, 0.1f),                  //right top
            new Vector3(outlineWidth, -1 * outlineWidth, 0.1f),              //right bottom
            new Vector3(-1 * outlineWidth, -1 * outlineWidth, 0.1f),         //left bottom
            new Vector3(-1 * outlineWidth, outlineWidth, 0.1f)              //left top

        };
        try
        {

            // Children are addressed by indices 0 to 3, in the same order as posArray. Any
            // exception from the loop is caught and ignored.
            for (int i = 0; i < 4; i++)
            {
                _children[i].transform.localPosition = posArray[i];
                _children[i].textMesh.Color = outlineColor;
                _children[i].text = text;
            }
        }
        catch (Exception)
        {
        }
    }


    #endregion
}
