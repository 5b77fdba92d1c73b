using UnityEngine;

using App.Battle2;

/// <summary>
/// The side's main menu stage ("Main_Towers1" / "Main_Support", and the faction menus): the shared
/// menu hub and the campaign menu buttons.
/// </summary>
public class CampaignMap : Stage
{
	public FastTexture m_texOptionsCheckbox;
	public FastTexture m_texOptionsCheck;
}
