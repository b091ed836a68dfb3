/*
 * Serializable subclass of Car2DSkinerModuleBase that holds one Body and one Wheels instance, each
 * created at construction.
 */
using UnityEngine;

	[System.Serializable]
public class Car2dExampleSkinerModule : Car2DSkinerModuleBase
{

	public Car2DSkinerModuleBase.Body BodySkin=new Car2DSkinerModuleBase.Body();
	public Car2DSkinerModuleBase.Wheels WheelsSkin=new Car2DSkinerModuleBase.Wheels();


}
