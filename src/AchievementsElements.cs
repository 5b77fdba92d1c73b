using UnityEngine;

/// <summary>
/// Art of the achievements panel, filled by the scene.
/// </summary>
public class AchievementsElements : MonoBehaviour
{
	public FastTexture[] m_texGroups;
	public FastTexture m_texEmpty;
	public FastTexture m_texProgress;
	public FastTexture m_texFlag;
}
