/*
 * Unity component that, on Start, computes a rectangle on the XZ plane from its mesh size and
 * scale and stores it in Bounds.
 */
using App.Battle2;
using UnityEngine;

public class Zone : MonoBehaviour
{
    protected AQ bounds;

    public AQ Bounds
    {
        get
        {
            return this.bounds;
        }
        set
        {
            this.bounds = value;
        }
    }

    /// <summary>
    /// Looks up the MeshFilter by a resource-string name; if none is found, reading mesh throws
    /// NullReferenceException. Only this object's localScale is applied.
    /// </summary>
    public void Start()
    {
        Mesh mesh = ((MeshFilter) base.gameObject.GetComponent(ResourceText.ReadString(35567))).mesh;
        Measure xMul = Measure.D(mesh.bounds.size.x * base.gameObject.transform.localScale.x);
        Measure zMul = Measure.D(mesh.bounds.size.z * base.gameObject.transform.localScale.z);
        this.bounds = new AQ(Measure.D(base.gameObject.transform.position.x) - (xMul / Measure.D(ConstLookup.C(49628))), Measure.D(base.gameObject.transform.position.z) - (zMul / Measure.D(ConstLookup.C(49632))), xMul, zMul);
    }
}
