/*
 * Swaps an object's mesh and main texture to match the interface language, plus an alpha texture
 * when the shader has one. Resource paths are built from the object's name at Awake. Each load
 * falls back from the requested language to uni and then to the default language. BaseLangSwitcher
 * calls OnChangeLangUI once at Awake and again on every language broadcast.
 */
using System;
using UnityEngine;

/// <summary>
/// Переключение текстуры в зависимости от текущего языка
/// </summary>
[DisallowMultipleComponent]
public class MeshLangSwitcher : BaseLangSwitcher
{
  public string rootTextureLocation = "UI/Textures";
  public string rootMeshLocation = "UI/Meshes";
#region fields
  private Renderer _renderer;
  string _suffixTextureUri = string.Empty;
  string _suffixMeshUri = string.Empty;
#endregion

#region props
  public string suffixTextureUri
  {
    get
    {
      return _suffixTextureUri;
    }
    set
    {
      _suffixTextureUri = value;
    }
  }

  public string suffixMeshUri
  {
    get
    {
      return _suffixMeshUri;
    }
    set
    {
      _suffixMeshUri = value;
    }
  }
  #endregion

  protected override void DoInitAwake()
  {
    _renderer = GetComponent<Renderer>();

    // For an object named Logo with the default roots, this gives UI/Textures/Logo_ and
    // UI/Meshes/Logo_. It overwrites any suffix set through the properties before Awake.
    _suffixTextureUri = string.Concat(rootTextureLocation, "/", name, "_");
    _suffixMeshUri = string.Concat(rootMeshLocation, "/", name, "_");
  }


  protected override void OnChangeLangUI(CyreDorUILang newLang)
  {
    string objUri = string.Empty;
    // none maps to the language-neutral "uni" resources; any other value uses its enum name,
    // such as "en".
    string currentLang = (newLang == CyreDorUILang.none) ? "uni" : Enum.GetName(newLang.GetType(), newLang);
    string requestedLang = currentLang;


    // An empty rootMeshLocation turns mesh switching off. For en the lookups are Logo_en_mesh,
    // then Logo_uni_mesh, then the default language; if all three fail, the current mesh stays.
    if (!string.IsNullOrEmpty(rootMeshLocation))
    {
      objUri = _suffixMeshUri + currentLang + "_mesh";

      Mesh objMesh = Resources.Load<Mesh>(objUri);


      if (objMesh == null)
      {
        currentLang = "uni";
        objUri = _suffixMeshUri + currentLang + "_mesh";
        objMesh = Resources.Load<Mesh>(objUri);
        if (objMesh == null)
        {
          currentLang = AppSettings.instance.ui.defaultLangStr;
          objUri = _suffixMeshUri + currentLang + "_mesh";
          objMesh = Resources.Load<Mesh>(objUri);
        }
      }

      if (objMesh != null)
      {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null) meshFilter = gameObject.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = objMesh;
      }
    }

    
    if (!string.IsNullOrEmpty(rootTextureLocation))
    {
      if (_renderer == null)
        _renderer = GetComponent<Renderer>();

      if (_renderer != null)
      {
        // Renderer.material gives this renderer its own material instance, so the texture change
        // does not reach other objects sharing the material.
        Material clonedMatNewTexture = _renderer.material;

        // Textures start again from the requested language, with the same fallbacks as the mesh.
        currentLang = requestedLang;
        objUri = _suffixTextureUri + currentLang;
        Texture2D objTextureNewLang = Resources.Load<Texture2D>(objUri);

        
        if (objTextureNewLang == null)
        {
          if (currentLang != "uni")
          {
            currentLang = "uni";
            objUri = _suffixTextureUri + currentLang;
            objTextureNewLang = Resources.Load<Texture2D>(objUri);
          }

          if (objTextureNewLang == null)
          {
            currentLang = AppSettings.instance.ui.defaultLangStr;
            objUri = _suffixTextureUri + currentLang;
            objTextureNewLang = Resources.Load<Texture2D>(objUri);
          }
        }

        // If none of the three loads succeeded, the main texture becomes null.
        clonedMatNewTexture.mainTexture = objTextureNewLang;

        // Alpha
        string propAlphaName = string.Empty;
        for(int i=0; i<AppConfig.propAlphaTextureInShader.Length;i++)
        {
          if (clonedMatNewTexture.HasProperty(AppConfig.propAlphaTextureInShader[i]))
          {
            propAlphaName = AppConfig.propAlphaTextureInShader[i];
            break;
          }
        }

        if (!string.IsNullOrEmpty(propAlphaName))
        {
          // The alpha texture uses the language the main texture resolved to, for example
          // Logo_uni_Alpha after a fallback to uni, and it is set to null if missing.
          objUri = _suffixTextureUri + currentLang + "_Alpha";
          objTextureNewLang = Resources.Load<Texture2D>(objUri);
          clonedMatNewTexture.SetTexture(propAlphaName, objTextureNewLang);
        }
      }

    }
  }
}
