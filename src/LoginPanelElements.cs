/*
 * Groups login panel FastTexture references on a Unity component, with separate login and
 * connected textures for each service.
 */
using UnityEngine;

public class LoginPanelElements : MonoBehaviour
{
	public FastTexture m_texLoginFacebook;
	public FastTexture m_texLoginTwitter;
	public FastTexture m_texConnectedFacebook;
	public FastTexture m_texConnectedTwitter;
	public FastTexture m_texDiamond;
	public FastTexture m_texShield;
	public FastTexture m_texSmile;
	public FastTexture m_texPic;
}
