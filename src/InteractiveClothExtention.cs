/*
 * Adds helpers to InteractiveCloth that restart its simulation, swap a flag's texture by side
 * name, and rescale a flag from an aspect ratio while shifting its position to match.
 */
using UnityEngine;

public static class InteractiveClothExtention
{
    public static void ResetAnimation(this InteractiveCloth cloth)
    {
        // Hack for reseting animation of cloth - assigning the same value make Unity internal variables to be inCollisionState=true
		float fOldDensity = cloth.density;
        // Any offset works as long as the value differs from the current density, and the next
        // line restores the original value exactly.
        cloth.density += 0.123456f;
        cloth.density = fOldDensity;
    }
	
	public static void UpdateFlagTexture(this InteractiveCloth cloth, ESide eSide, string strTextureName)
		{
		string strPath = string.Format("Textures/Flags/{0}/{1}", eSide.ToString(),strTextureName);
		Texture2D texFlagPicture = Global.Helper.GetTexture2DAsset(strPath);
		if(texFlagPicture == null)
			{
			// Falls back to the side's "default" texture. If that is missing too, the material is
			// left unchanged.
			strPath = string.Format("Textures/Flags/{0}/default", eSide.ToString());
			texFlagPicture = Global.Helper.GetTexture2DAsset(strPath);
			}
			
		if(texFlagPicture != null)
			{
			texFlagPicture.wrapMode = TextureWrapMode.Clamp;    
			ClothRenderer cloth_renderer = cloth.gameObject.GetComponent<ClothRenderer>();
			cloth_renderer.material.mainTexture = texFlagPicture;
			}	
		

		}
	
	public static void ResizeFlag(this InteractiveCloth cloth, float fAspectRatio)
		{
		Transform flagTransform = cloth.gameObject.transform;
		// Keeps the height (y) and sets the width to height times the aspect ratio. For example, y
		// 2 and ratio 1.5 give an x scale of 3.
		flagTransform.localScale = new Vector3(flagTransform.localScale.y*fAspectRatio, flagTransform.localScale.y, flagTransform.localScale.z); 
		// Uses the x scale just set on the line above, so these two lines must stay in this order.
		// An x scale of 3 puts the position's x at 15.
		flagTransform.localPosition = new Vector3(flagTransform.localScale.x*5f,flagTransform.localPosition.y,flagTransform.localPosition.z);
		}
}
