using UnityEngine;

/// <summary>
/// Art of the tutorial overlay (narrators, text boxes, hand, arrow, skip), filled by the scene.
/// </summary>
public class TutorialElements : MonoBehaviour
{
	public FastTexture[] m_texNarrators;
	public FastTexture[] m_texTextBoxes;
	public FastTexture m_texHandFloating;
	public FastTexture m_texHandTouching;
	public FastTexture m_texOrderArrow;
	public FastTexture m_texSkip;
	public FastTexture m_texFastFwd;
}
