using UnityEngine;
using System.Collections;

/// <summary>
/// The blast of a spelled word: it flies to endPoint, fires the end effect there and is removed.
/// </summary>
public class BlastEffect : MonoBehaviour
{
	#region Variables
	public static Vector3 endPoint;
	public float travelTime = 0.5f;
	public float emitTime = 0.3f;
	#endregion

	#region Class Methods
	public IEnumerator finshCurve(ParticleEmitter endEffect)
	{
		Vector3 startPoint = transform.position;
		Vector3 targetPoint = new Vector3(endPoint.x, endPoint.y, startPoint.z);
		float time = 0;
		while (time < travelTime)
		{
			time += Time.deltaTime;
			transform.position = Vector3.Lerp(startPoint, targetPoint, time / travelTime);
			yield return null;
		}
		Destroy(gameObject);
		endEffect.emit = true;
		yield return new WaitForSeconds(emitTime);
		endEffect.emit = false;
	}
	#endregion
}
