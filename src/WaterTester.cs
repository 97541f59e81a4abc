/*
 * On each left click, spawns a randomly rotated and scaled copy of objectToInstantiate at the
 * click point. When no object is assigned, it instead reports an entry into the Water2D there with
 * the set force and size.
 */
using UnityEngine;

public class WaterTester : MonoBehaviour 
{
	public Water2D water;
	public float force;
	public int size;

	public GameObject objectToInstantiate;
		
	void Awake() 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, water.transform.position.z - transform.position.z));
			if(objectToInstantiate != null)
			{
				GameObject instance = Instantiate(objectToInstantiate, point + Vector3.forward * 10, Quaternion.identity) as GameObject;
				instance.transform.eulerAngles = new Vector3(0, -180, Random.Range(0, 360));
				instance.transform.localScale = Vector3.one * Random.Range(0.5f, 1.3f);
				// Mass follows scale linearly: 0.5 gives 0.1, 1.3 gives 1, and 0.9 gives 0.55.
				instance.rigidbody.mass = Mathf.Lerp(0.1f, 1f, Mathf.InverseLerp(0.5f, 1.3f, instance.transform.localScale.x));
			}
			else
				water.ObjectEnteredWater(point, force, size, true);
		}
	}
}
