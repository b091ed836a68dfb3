/*
 * Sets up an AI-driven car at Start: gathers the car's own Rigidbody2D and the wheel bodies from
 * child circle colliders, then passes them to the engine, suspension and turbo modules through
 * InitAI with path 1 and enables each one. The lists are complete before any InitAI call. The
 * ICarControlls members have empty bodies here, so calls through that interface change nothing on
 * this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIControllerExample : MonoBehaviour,ICarControlls
{
	public Car2DEngineModuleBase EngineModule=new Car2DEngineModuleBase();
	public Car2DSuspensionModuleBase SuspensionModule=new Car2DSuspensionModuleBase();
	public Car2DPowerModuleBase TurboModule=new Car2DPowerModuleBase();

	void Init()
	{
		// wheelBodyList holds only wheel bodies, while bodyList holds the car body first and then
		// the same wheel bodies in the same order.
		List<Rigidbody2D>wheelBodyList=new List<Rigidbody2D>();
		List<Transform>wheelList=new List<Transform>();
		List<Rigidbody2D>bodyList=new List<Rigidbody2D>();
		bodyList.Add(GetComponent<Rigidbody2D>());
		foreach(var _circleCollider in GetComponentsInChildren<CircleCollider2D>())
		{
			// Every circle collider child is recorded as a wheel transform, triggers included,
			// before the check below decides whether it also counts as a physics wheel.
			wheelList.Add(_circleCollider.transform);				
			if(!_circleCollider.isTrigger&&_circleCollider.GetComponent<Rigidbody2D>()!=null)
			{
				wheelBodyList.Add(_circleCollider.GetComponent<Rigidbody2D>());
				bodyList.Add(_circleCollider.GetComponent<Rigidbody2D>());
			}
		}
		List<GameObject>effectedList=new List<GameObject>();
		// This searches the whole scene by tag, not just this car's children, so tagged objects on
		// other cars are collected too.
		foreach(var _gameObject in GameObject.FindGameObjectsWithTag("CarMainChild"))
		{
			if(_gameObject.name!="Body")
			{
				effectedList.Add(_gameObject);
			}
		}

		EngineModule.InitAI(wheelBodyList,path:1);
		EngineModule.Enabled=true;
		SuspensionModule.InitAI(GetComponent<Rigidbody2D>(),wheelBodyList,path:1);
		SuspensionModule.Enabled=true;
		TurboModule.InitAI(bodyList,path:1);
		TurboModule.Enabled=true;
	}

	void Start () {
		Init ();
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// Optional
	/// </summary>
	/// <param name="_courotine">Courotine.</param>
	public void Courotine(IEnumerator _courotine,bool play=true) 
	{
		if(_courotine==null)
			return;
		if(play)
			StartCoroutine(_courotine);
		else
			StopCoroutine(_courotine);
	}
	/// <summary>
	/// Unity FixedUpdate
	/// </summary>
	void FixedUpdate () {
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="direction">Accelerate.</param>
	public void Accelerate(float direction){}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="direction">Rotate.</param>
	public void Rotate(float direction){}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="Use">Turbo.</param>
	public void Turbo(bool Use){}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="Use">Jump.</param>
	public void Jump(bool Use){}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	public void Fire(){}
}
