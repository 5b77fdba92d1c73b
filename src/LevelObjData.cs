using UnityEngine;

/// <summary>
/// Scene and prefab settings of a level object: its type, side, radius, whether it can be
/// destroyed, its level and health share when placed in a level, and the prefab that replaces it
/// when it is destroyed.
/// </summary>
public class LevelObjData : MonoBehaviour
{
	public ELevelObj m_levelObj;
	public ESide m_side;
	public float m_radius;
	public bool m_destructable;
	public int m_level;
	public float m_health;
	public GameObject m_prfbReplaceOnDestruction;

	/// <summary>Copies every setting of from onto to.</summary>
	public static void Copy(LevelObjData from, LevelObjData to)
	{
		to.m_levelObj = from.m_levelObj;
		to.m_side = from.m_side;
		to.m_radius = from.m_radius;
		to.m_destructable = from.m_destructable;
		to.m_level = from.m_level;
		to.m_health = from.m_health;
		to.m_prfbReplaceOnDestruction = from.m_prfbReplaceOnDestruction;
	}
}
