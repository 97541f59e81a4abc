// Stand-in for the Water2D water renderer: records the splashes it is asked to make.
using System.Collections.Generic;
using UnityEngine;

public class Water2D : MonoBehaviour
{
	public List<Vector3> Splashes = new List<Vector3>();

	public void ObjectEnteredWater(Vector3 point, float force, int size, bool isSplash)
	{
		Splashes.Add(point);
	}
}
