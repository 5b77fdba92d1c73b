/*
 * After each camera render, calls CB on a named object's Game component.
 */
using P31RestKit;

using UnityEngine;

public class GameplayCam : MonoBehaviour 
{
	public void OnPostRender()
	{
		GameObject gameObject = GameObject.Find(A.WQ.C(7582));
		Game game = gameObject.GetComponent<Game>();
		game.CB();
	}
}
