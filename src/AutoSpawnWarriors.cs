/*
 * Holds inspector-set spawn settings for one warrior type and draws its editor gizmo: a
 * side-specific spawn icon plus a line showing the spawn width. Only m_Warrior and m_SpawnWidth
 * are read here.
 */
using UnityEngine;
using P31RestKit;

public class AutoSpawnWarriors : MonoBehaviour
{
    public EWarrior m_Warrior = EWarrior.Unknown;
    public float m_SpawnWidth = 10;
    public float m_DelayBeforeSpawning =6;
    public float m_SpawnFrequency = 3;
    public float m_SpawnDuration = 0;
    public int m_Level = 0;
    public float m_ScaleMult = 1;
    public float m_HealthMult = 1;
    public float m_DamageMult = 1;
    public float m_HealAtHome = Global.Consts.Battle.Warriors.AllWarriorsHealHP;

    public Texture2D m_CustomSkinTexture = null;
    public Material m_customMaterial = null;

    public bool m_ForceAttack = false;

    void OnDrawGizmos()
    {
        ESide side = FJ.GetWarriorSide(m_Warrior);

        // Sides other than Order and Chaos get no icon but still get the width line.
        switch (side)
        {
        case ESide.Order:
            Gizmos.DrawIcon(this.transform.position, "Spawn_Map_A.tif");
            break;
        case ESide.Chaos:
            Gizmos.DrawIcon(this.transform.position, "Spawn_Map_B.tif");
            break;
        }

        // The line runs along the object's local Z axis, centred on it; width 10 spans z = +5 to z
        // = -5.
        Vector3 leftEnd = this.transform.TransformPoint(0,0,m_SpawnWidth/2);
        Vector3 rightEnd = this.transform.TransformPoint(0, 0, -m_SpawnWidth / 2);
        Gizmos.DrawLine(leftEnd, rightEnd);
    }

}
