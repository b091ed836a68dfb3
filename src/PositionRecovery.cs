/*
 * Copies another object's local position onto this one after every Update.
 */
using UnityEngine;

public class PositionRecovery : MonoBehaviour
{
	public Transform Obj;
	
	private void LateUpdate()
	{
		transform.localPosition = Obj.transform.localPosition;
	}
}
