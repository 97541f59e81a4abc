/*
 * Stores a floatingArea size and draws it as a wire box around the object when it is selected in
 * the editor.
 */
using UnityEngine;
public class FloatingObject : MonoBehaviour
{
 
	public Vector3 floatingArea;

	void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireCube(transform.position, floatingArea);
	}
}
