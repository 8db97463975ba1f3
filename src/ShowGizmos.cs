/*
 * Marks this object's position with a green 0.05-radius gizmo sphere.
 */
using UnityEngine;

public class ShowGizmos : MonoBehaviour {
    void Start() {


	}
   void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, 0.05f);
	}
}
