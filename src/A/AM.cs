/*
 * Parses a pipe-separated atlas description and uses it to point FastTexture instances at
 * sub-rectangles of one shared atlas texture. The constructor strips line breaks, spaces, tabs,
 * hyphens and the other listed characters, splits on '|' and reads the type, xsize and ysize
 * header values. C then searches the same tokens for a named entry. The constructor must run
 * before C, since C reads tokens, xSize, ySize and baseScale.
 */
using UnityEngine;
using System;

namespace A {
public sealed class AM
{
	protected string[] tokens = null;
	protected Texture2D atlasTexture = null;
	protected int xSize = 0;
	protected int ySize = 0;
	protected float baseScale = 128;
	
	public AM(Texture2D texture,TextAsset txt)
	{
		atlasTexture = texture;
		string  str=txt.text;
		
		if(texture==null||txt==null)
		{
			Debug.LogError("atlas is empty");
			Application.Quit();
		}
			str=str.Replace("\r\n","");
			str=str.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace(" ","");
			str=str.Replace("	","");
			str=str.Replace("",""); 
			str=str.Replace("",""); 
			str=str.Replace("-",""); 
	
		tokens = str.Split(new char[]{'|'});
		
		// Scans from the end and stops at the last ysize token, so type and xsize are only read
		// when they come after it; each value is the token right after its key.
		for (int i=tokens.Length-1;i>=0;i-=1)
		{
			if(tokens[i]=="type")
			{
				float.TryParse(tokens[i+1],out this.baseScale);				
			}
			else if(tokens[i]=="xsize")
			{
				this.xSize = int.Parse(tokens[i+1]);
			}
			else if (tokens[i]=="ysize")
			{
				this.ySize = int.Parse(tokens[i+1]);
				break;
			}
		
		}
	}

    protected static int s_reserved = 1;

	public void C(FastTexture fastTexture, bool isShader, float scale)
    {
        // Entries are read as 13-token records from index 3: the name, then x, y, width and height
        // in atlas pixels, then the real width and height at offsets 5 and 6.
        for (int i = 3; i < tokens.Length; i += 13)
        {
            if (string.Equals(tokens[i], fastTexture.Name))
            {
                // x and width are divided by ySize, y and height by xSize, and y is flipped. With
                // x=64, y=32, w=h=16 and both sizes 256, the rect is (0.25, 0.8125, 0.0625,
                // 0.0625).
                float x =Convert.ToSingle(tokens[i + 1])/ ySize;
                float y = 1 - Convert.ToSingle(tokens[i + 2]) / xSize;
                float w = Convert.ToSingle(tokens[i + 3]) / ySize;
                float h = Convert.ToSingle(tokens[i + 4]) / xSize;
                fastTexture.MainTextureUniqueID = atlasTexture.GetNativeTextureID();
                fastTexture.InAtlas = true;
                fastTexture.Texture = atlasTexture;
                fastTexture.UVRect = new Rect(x,y-h,w,h);
                fastTexture.RealWidth = int.Parse(tokens[i + 5]);
                fastTexture.RealHeight = int.Parse(tokens[i + 6]);
                // A real width of 64 with scale 64 and baseScale 128 gives a Width of 32.
                fastTexture.Width = Mathf.RoundToInt(fastTexture.RealWidth * scale/baseScale);
                fastTexture.Height = Mathf.RoundToInt(fastTexture.RealHeight * scale / baseScale);
                fastTexture.Shader = isShader ? EShader._GUI3D : EShader._GUI;
                return;
            }
        }
        // Reached only when no record matches; the texture is left unchanged.
        Debug.LogError("Cannot Find Texture : " + fastTexture.Name +" In "+Application.loadedLevelName);
    }

}
}
