/*
 * Wraps a Unity GameObject so game code can place, scale and turn it with fixed-point values. It
 * keeps its own fixed-point copies of position and rotation and writes converted floats to the
 * Transform. m_transform is assigned only by the GameObject setter, so that setter must run before
 * Position, Scale, ScaleUp, ScaleSides or Rotation is used.
 */
using UnityEngine;
using System;

public abstract class Entity3D : Entity
{
    protected GameObject m_gameObject;
    protected Transform m_transform;
    protected FixedVector3 m_vPosition = FixedVector3.zero;
    protected FixedPoint m_fRotation;

    public Entity3D()
    {
        m_gameObject = new GameObject();
        m_gameObject.name = "Dummy Entity3D() gameObject";
    }

    public virtual GameObject GameObject {
        get { return m_gameObject; }
        set {
            // Unity's object truth test: the old object, including the constructor's placeholder,
            // is destroyed before the new one is stored, and a null value leaves m_transform null.
            if (m_gameObject) {
                UnityEngine.Object.Destroy(m_gameObject);
            }
            m_gameObject = value;
            m_transform = m_gameObject ? m_gameObject.transform : null;
        }
    }

    public FixedVector3 Position { 
        get { 
            return m_vPosition; 
        }
        set { 
            m_vPosition = value;
            // Fixed-point y and z are swapped for Unity, so (1, 2, 3) becomes local position (1,
            // 3, 2).
            m_transform.localPosition = new Vector3(value.x.ToFloat(), value.z.ToFloat(), value.y.ToFloat());
        }
    }

    public FixedPoint Scale {
        get {
            Vector3 tScale = m_transform.localScale;
            // Mean of the three axes, so a local scale of (1, 2, 3) reads back as 2.
            return (FixedPoint)((tScale.x + m_transform.localScale.y + m_transform.localScale.z) / 3);
        }
        set {
            float scale = value.ToFloat();
            m_transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public FixedPoint ScaleUp {
        get { return (FixedPoint)m_transform.localScale.z; }
        set { m_transform.localScale = new Vector3(m_transform.localScale.x, m_transform.localScale.y, value.ToFloat()); }
    }

    public FixedPoint ScaleSides {
        get { return (FixedPoint)((m_transform.localScale.x + m_transform.localScale.y) / 2); }
        set {
            float scale = value.ToFloat();
            m_transform.localScale = new Vector3(scale, scale, m_transform.localScale.z);
        }
    }

    public FixedPoint Rotation {
        get {
            return m_fRotation;
        }
        set {
            // Only Euler y changes, in Unity's degrees, and x and z are kept; the getter returns
            // the cached value and never reads the Transform back.
            if (m_fRotation != value) {
                // Rotate around base y as up.
                Quaternion temp = m_transform.localRotation;
                Vector3 vEuler = temp.eulerAngles;
                temp.eulerAngles = new Vector3(vEuler.x, value.ToFloat(), vEuler.z);
                m_transform.localRotation = temp;
                m_fRotation = value;
            }
        }
    }
}
