/*
 * Once a CarWheelScript has been cached from target, copies the wheel's spark position and
 * rotation onto this object every frame.
 */
using System;
using UnityEngine;

public class SparkScript : MonoBehaviour
{
	[NonSerialized]
	public Transform target;

	private CarWheelScript wheelScript;

	void Update()
	{
		if (target != null)
		{
			if (wheelScript == null)
			{
				wheelScript = target.GetComponent<CarWheelScript>();
				return;
			}
			transform.position = target.GetComponent<CarWheelScript>().sparkPos;
			transform.rotation = target.GetComponent<CarWheelScript>().sparkRot;
		}
	}
}
