/*
 * Draws text from a TextFont. Setting text splits it into lines, asks the font for one CharInfo
 * array per line and passes them to TextMeshWrapper.UpdateMesh. Shader changes pick one of the
 * font's materials, either by index or by finding a given shader among them.
 */
using System;
using UnityEngine;

[AddComponentMenu("Sprite/TextSprite")]
[ExecuteInEditMode]
[RequireComponent(typeof(TextMeshWrapper))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class TextSprite : BaseMonoBehaviour {

    private TextMeshWrapper _textMeshWrapper;
    [SerializeField]
    private TextFont    _font;
    [SerializeField]
    private string  _text = string.Empty;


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

    public TextFont font
    {
        get { return _font; }
        set { 
            _font = value;
            // Assigning a font also switches the renderer to that font's first material.
            ChangeShaderTo(0);

        }   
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
            _text = value;

            // Blank lines are kept, so each "\n" starts a new row even when nothing follows.
            string[] strs = _text.Split(new String[]{"\n"}, StringSplitOptions.None);
            CharInfo[][] charInfos = new CharInfo[strs.Length][];
            for (int i = 0; i < strs.Length; i++)
            {
                charInfos[i] = _font.GetCharInfos(strs[i]);
            }

            textMesh.UpdateMesh(charInfos);
        }
    }

    public bool ChangeShaderTo(string shaderName)
    {
        Shader shader = Shader.Find(shaderName);
        if (shader == null)
        {
            return false;
        }

        // A negative index means none of the font's materials uses this shader.
        int index = _font.IndexOf(shader);

        if (index < 0)
        {
            return false;
        }

        ChangeShaderTo(index);
        return true;
    }


    public void ChangeShaderTo(int index)
    {
        renderer.material = _font.materials[index];
    }

    /// <summary>
    /// This forwards straight to the text mesh's colour.
    /// </summary>
    public Color    Color
    {
        get { return textMesh.Color; }
        set { textMesh.Color = value; }
    }

    #endregion

}
