/*
 * After each frame's updates, clamps the object's local position on every axis into the Boundary
 * ranges set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	/// <summary>
	/// Defaults that an inspector value replaces.
	/// </summary>
	public float yMin = 0, xMin = -16, xMax = 16, zMin = -13, zMax = 13, yMax = 50;
}//boundary

public class PlayerBoundary : MonoBehaviour 
{
	public Boundary boundary;

	private Rigidbody rb;


	// Use this for initialization
	void Start ()
	{
		rb = GetComponent<Rigidbody> ();
	}//start
	
	void LateUpdate ()
	{
		// Sets the transform directly, so a local position of (20, -1, 5) becomes (16, 0, 5).
		rb.transform.localPosition = new Vector3 
			(
				Mathf.Clamp (rb.transform.localPosition.x, boundary.xMin, boundary.xMax),
				Mathf.Clamp (rb.transform.localPosition.y, boundary.yMin, boundary.yMax),
				Mathf.Clamp (rb.transform.localPosition.z, boundary.zMin, boundary.zMax)
				);
	}//late update
}//playerboundary
