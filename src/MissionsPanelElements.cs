/*
 * Holds two FastTexture arrays for the missions panel and mission progress.
 */
using UnityEngine;

public class MissionsPanelElements : MonoBehaviour 
{
	public FastTexture[] m_texMissionsPanelPics;
	public FastTexture[] m_texMissionProgressPics;
}
