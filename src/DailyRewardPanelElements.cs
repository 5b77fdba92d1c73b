using UnityEngine;

/// <summary>
/// Art of the daily reward panel, filled by the scene.
/// </summary>
public class DailyRewardPanelElements : MonoBehaviour
{
	public FastTexture[] m_texDayMarkers;
	public FastTexture m_texRewardGirl;
}
