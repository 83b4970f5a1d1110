/*
 * CarPropertyModel subtype that getMaxUIParamForCar fills with fixed upper limits.
 */
using UnityEngine;

public class SetCarPropertyUIParam:CarPropertyModel
{
	
	public SetCarPropertyUIParam ()
	{
	}
}
