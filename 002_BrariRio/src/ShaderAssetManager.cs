/*
 * Serves shaders from the bundle that SceneController binds during the boot load, caching each one
 * by its prefixed path, and switches sprites to a named shader. Load returns null until Bind has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShaderAssetManager
{
    static AssetBundle _assetBundle = null;
    public static void Bind(AssetBundle bundle)
    {
        _assetBundle = bundle;//从SceneController 中进行调用
    }
    private static Dictionary<string,Shader> _shaderMap = new Dictionary<string, Shader>();
    /// <summary>
    /// A cached null entry is logged and loaded again on each request. A new path is loaded and
    /// cached even when the load gives null.
    /// </summary>
    public static Object Load(string path,System.Type type)
    {
        path = "Shaders/" + path;

        if (_assetBundle == null )
            return null;

        if (_shaderMap.ContainsKey(path))
        {
            if (_shaderMap[path] == null)
            {
                Debug.LogError("shader==null"+path);
                _shaderMap[path] = _assetBundle.Load(path, type) as Shader;
            }
            return _shaderMap[path];
        }

        _shaderMap.Add(path, _assetBundle.Load(path, type) as Shader);
      
        return _shaderMap[path];
    }

    /// <summary>
    /// When the named shader cannot be loaded, this falls back to UnlitTransparentVertexColor,
    /// which may itself be null before Bind.
    /// </summary>
    public static Shader GetShader(string shaderName = "UnlitTransparentVertexColor")
    {
        Shader shader = Load(shaderName, typeof(Shader)) as Shader;
        if (shader == null) {
            Debug.LogError("Shader is null:" + shaderName);
            shader = Load("UnlitTransparentVertexColor", typeof(Shader)) as Shader;
        }
        return shader;
    }
    /// <summary>
    /// Changes nothing unless the shader loads and appears in the sprite's imageRegion; then the
    /// sprite switches to that index.
    /// </summary>
    public static void ChangeSpriteShader(Sprite sprite,string shaderName)
    {
        Shader shader = Load(shaderName, typeof(Shader)) as Shader;
        if (shader == null)
        {
            Debug.LogError("Find no Shader:" + shaderName);
            return;
        }

        if (sprite.imageRegion == null)
            return;

        int shaderIndex = sprite.imageRegion.IndexOf(shader);
        if (shaderIndex < 0)
            return;

        sprite.ChangeShaderTo(shaderIndex);
    }

    public static void ChangeSpriteShader(Sprite sprite, ShaderName shaderName)
    {
        // The enum member's name is used as the shader name.
        ChangeSpriteShader(sprite,shaderName.ToString());
    }
}
