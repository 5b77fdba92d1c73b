/*
 * Holds a material field and an empty OnPostRender camera callback.
 */
using UnityEngine;

public class OpenGL : MonoBehaviour
{
    public Material mat;
	void OnPostRender ()
	{
	}
}
