/*
 * On Start, takes the cloth mesh's bounds and, for each enabled flag, creates a separate
 * GameObject holding a BoxCollider at one corner of those bounds, then attaches the cloth to every
 * collider created. Anchors 0 and 2 sit at the bounds' minimum and maximum corners; anchors 1 and
 * 3 take mixed x and z extremes with y at the centre.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (InteractiveCloth))]
public class CornerAnchorForRectCloth : MonoBehaviour {
	private InteractiveCloth cloth;

	public bool EnableAnchorAtVertex0;
	public bool EnableAnchorAtVertex1;
	public bool EnableAnchorAtVertex2;
	public bool EnableAnchorAtVertex3;

	private List<BoxCollider> anchors = new List<BoxCollider>();

	void Start () {
		cloth = gameObject.GetComponent(typeof (InteractiveCloth)) as InteractiveCloth;
		if(cloth == null) {
			Debug.LogError("Error getting the  InteractiveCloth object. Make sure the script is linked to an interactive cloth object");
			return;
			}
		
		// Mesh bounds are in the cloth's local space, so AddAnchor converts each corner with
		// TransformPoint.
		Bounds b = cloth.mesh.bounds; 
		Vector3 size = b.size/2;
		
		Vector3 a = b.center;
		
		if(this.EnableAnchorAtVertex0)
			AddAnchor(".anchor0",a-size);
		if(this.EnableAnchorAtVertex1)
			AddAnchor(".anchor1",new Vector3(a.x-size.x, a.y, a.z+size.z));
		if(this.EnableAnchorAtVertex2)
			AddAnchor(".anchor2",a+size);
		if(this.EnableAnchorAtVertex3)
			AddAnchor(".anchor3",new Vector3(a.x+size.x, a.y, a.z-size.z));
		
		// Attaching runs only after all anchors exist; with no flags set, nothing is attached.
		for(int i=0; i<anchors.Count; i++) {
			BoxCollider anchor = anchors[i];
			cloth.AttachToCollider(anchor);
		}
	}
	
	private void AddAnchor(string anchorName, Vector3 anchorPosition) {
		float thickness = cloth.thickness;
		GameObject vertex = new GameObject(cloth.name + anchorName);
        BoxCollider c = vertex.AddComponent<BoxCollider>();
		// The cube is 4 thicknesses wide and offset by 2, so its minimum corner lies on the anchor
		// point; thickness 0.1 gives a box spanning 0 to 0.4 from it.
		c.size = new Vector3(4*thickness,4*thickness,4*thickness);
		c.center = new Vector3(2*thickness, 2*thickness, 2*thickness);
		vertex.transform.position = gameObject.transform.TransformPoint(anchorPosition);
		anchors.Add(c);
		// Parented to the cloth's parent rather than to the cloth itself.
		vertex.transform.parent = gameObject.transform.parent;
	}
}
