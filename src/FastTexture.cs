/*
 * Describes a drawable image: its Texture2D, the UV rectangle inside that texture, its real pixel
 * size, a scaled display size and a shader kind. The constructor fills in a standalone texture.
 * One that has only a Name and an Atlas stays empty until C asks the Atlas to fill it. GM reads
 * InAtlas and UVRect to place quad UVs, and Shader to choose a material.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FastTexture
{
    public string Name;
    public Atlas Atlas;

    protected int m_nMainTextureUniqueID = 0;
    protected bool m_bInAtlas = false;

    protected Texture2D m_texture = null;
    protected Rect m_uvRect = new Rect();

    protected int m_nWidth = 0;
    protected int m_nHeight = 0;

    protected int m_nRealWidth = 0;
    protected int m_nRealHeight = 0;

    protected EShader m_eShader;

    /// <summary>
    /// Covers the whole texture with UV rect (0,0,1,1); a 256x128 texture at scale 0.5 gets a Width
    /// of 128 and a Height of 64.
    /// </summary>
    public FastTexture(Texture2D texture, float scale = 1)
    {
        this.m_nMainTextureUniqueID = 0;

        this.m_nMainTextureUniqueID = texture.GetNativeTextureID();
        this.m_bInAtlas = false;
        this.m_texture = texture;
        this.m_uvRect = new Rect( 0,0,1,1);
        this.Name = texture.name;
        this.m_nRealWidth = texture.width;
        this.m_nRealHeight = texture.height;
        this.D(scale);
        this.m_eShader = EShader._GUI;
    }

    public int MainTextureUniqueID
    {
        get
        {
            return m_nMainTextureUniqueID;
        }
        set
        {
            this.m_nMainTextureUniqueID = value;
        }
    }

    public bool InAtlas
    {
        get
        {
            return m_bInAtlas;
        }
        set
        {
            this.m_bInAtlas = value;
        }
    }

    public Texture2D Texture
    {
        get
        {
            return m_texture;
        }
        set
        {
            this.m_texture = value;
        }
    }

    public Rect UVRect
    {
        get
        {
            return m_uvRect;
        }
        set
        {
            this.m_uvRect = value;
        }
    }

    public int Width
    {
        get
        {
            return m_nWidth;
        }
        set
        {
            this.m_nWidth = value;
        }
    }

    public int Height
    {
        get
        {
            return m_nHeight;
        }
        set
        {
            this.m_nHeight = value;
        }
    }

    public int RealWidth
    {
        get
        {
            return m_nRealWidth;
        }
        set
        {
            this.m_nRealWidth = value;
        }
    }

    public int RealHeight
    {
        get
        {
            return m_nRealHeight;
        }
        set
        {
            this.m_nRealHeight = value;
        }
    }

    public EShader Shader
    {
       get{
           return m_eShader;
       }
       set{
           m_eShader = value;
       }
    }

    /// <summary>
    /// Acts only while no texture is set and an Atlas is assigned; once a texture is set, later
    /// calls do nothing.
    /// </summary>
    public void C(float scale = 1)
    {
        if (this.m_texture == null && this.Atlas != null)
        {
            this.Atlas.C(this, scale);
        }
    }

    /// <summary>
    /// Entries that already hold a texture are skipped.
    /// </summary>
    public static void C(FastTexture[] textures, float scale = 1)
    {
        foreach (FastTexture texture in textures)
        {
            if (texture.Texture == null)
            {
                texture.C(scale);
            }
        }
    }

    /// <summary>
    /// Mathf.RoundToInt rounds halves to even, so 101 at scale 0.5 gives 50.
    /// </summary>
    public void D(float scale)
    {
        this.m_nWidth = Mathf.RoundToInt(this.m_nRealWidth * scale);
        this.m_nHeight = Mathf.RoundToInt(this.m_nRealHeight * scale);
    }
    /// <summary>The names the other code versions give to C and D.</summary>
    public void Setup(float scale)
    {
        C(scale);
    }

    public void Awake(float scale)
    {
        C(scale);
    }

    /// <summary>
    /// Sets no filter mode; it only forwards to C.
    /// </summary>
    public void ApplyFilterMode(float scale)
    {
        C(scale);
    }

    public static void SetupFastTextures(FastTexture[] textures, float scale)
    {
        C(textures, scale);
    }

    public static void ApplyFilterMode(FastTexture[] textures, float scale)
    {
        C(textures, scale);
    }

    /// <summary>
    /// Recomputes Width and Height from the real size.
    /// </summary>
    public void SetSizeMult(float scale)
    {
        D(scale);
    }
}
