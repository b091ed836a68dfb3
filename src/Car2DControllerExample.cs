/*
 * Drives a player car from the keyboard. At Start it gathers wheel and body rigidbodies and
 * prepares the skin and ghost modules. It then either starts ghost playback or initializes,
 * enables and records the driving modules, depending on WriteGhost. Each physics step turns input
 * into calls on the public ICarControlls methods, which forward to the engine, suspension and
 * power modules.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Car2DControllerExample : MonoBehaviour, ICarControlls 
{
	/// <summary>
	/// When false, the car plays back a ghost and never initializes its driving modules; when true,
	/// it drives and records.
	/// </summary>
	public bool WriteGhost=false;
	public Car2DEngineModuleBase EngineModule=new Car2DEngineModuleBase();
	public Car2DSuspensionModuleBase SuspensionModule=new Car2DSuspensionModuleBase();
	public Car2DHealthModuleBase HealthModule=new Car2DHealthModuleBase();
	public Car2DPowerModuleBase TurboModule=new Car2DPowerModuleBase();
	public Car2DPowerModuleBase JumpModule=new Car2DPowerModuleBase();
	public Car2DPowerModuleBase NitrousOxideModule=new Car2DPowerModuleBase();
	public Car2DGhostModuleBase GhostModule=new Car2DGhostModuleBase();
	public Car2DSkinerModule SkinerModule=new Car2DSkinerModule();
	public Car2DWeaponModuleBase WeaponModule=new Car2DWeaponModuleBase();

	void Init()
	{
		List<Rigidbody2D>wheelBodyList=new List<Rigidbody2D>();
		List<Transform>wheelList=new List<Transform>();
		List<Rigidbody2D>bodyList=new List<Rigidbody2D>();
		bodyList.Add(GetComponent<Rigidbody2D>());
		foreach(var _circleCollider in GetComponentsInChildren<CircleCollider2D>())
		{
			// Only non-trigger circle colliders with their own Rigidbody2D count as wheels, so
			// wheelList and wheelBodyList stay index-aligned.
			if(!_circleCollider.isTrigger&&_circleCollider.GetComponent<Rigidbody2D>()!=null)
			{
				wheelList.Add(_circleCollider.transform);
				wheelBodyList.Add(_circleCollider.GetComponent<Rigidbody2D>());
				bodyList.Add(_circleCollider.GetComponent<Rigidbody2D>());

			}
		}
		List<GameObject>effectedList=new List<GameObject>();
		SkinerModule.Init (startIndex:3);
		// For any non-empty name, name.LastIndexOf(name) is 0, so the id string passed here is
		// "1_0_0".
		GhostModule.Init (wheelList, transform, "1_0_"+name.LastIndexOf(name), 1, 1, 1, 1, 0, null, -1, -1);
		effectedList.Add(SkinerModule.BodySkin.BodySprites.gameObject);
		// This is found by name across the whole scene, and the result is null if no object named
		// Hull exists.
		effectedList.Add(GameObject.Find ("Hull"));

		// Playback returns here, so the engine, suspension, power and weapon modules below are
		// neither initialized nor enabled in that mode.
		if(!WriteGhost){GhostModule.StartPlay();return;}
	    EngineModule.Init(wheelBodyList,gameObject);
		SuspensionModule.Init(gameObject.GetComponent<Rigidbody2D> (), wheelBodyList);
		TurboModule.Init(bodyList);
		JumpModule.Init(bodyList);
		WeaponModule.Init (transform);
		SuspensionModule.Enabled = true;
		EngineModule.Enabled = true;
		HealthModule.Enabled = true;
		TurboModule.Enabled = true;
		WeaponModule.Enabled = true;
		JumpModule.Enabled = true;
		// Recording starts only after every driving module is set up and enabled.
		GhostModule.StartRecording();
	}

	/// <summary>
	/// These flags remember whether the previous step sent a non-zero command, so releasing a key
	/// sends a single zero instead of one every step.
	/// </summary>
	bool key_v=true;
	bool key_h=true;
	void Start () 
	{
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
    void FixedUpdate () 
	{
		// sin(90-z) and cos(90-z) give a unit line along
		// the car's local x axis; at z=0 it ends at (x+1, y).
		Debug.DrawLine (transform.position, new Vector3(transform.position.x+Mathf.Sin(Mathf.Deg2Rad*(90-transform.rotation.eulerAngles.z)),transform.position.y+Mathf.Cos(Mathf.Deg2Rad*(90-transform.rotation.eulerAngles.z)),0));
		UpdateKeys ();
	}
	/// <summary>
	/// Update Keys.
	/// </summary>
	void UpdateKeys()
	{
		float h=Input.GetAxis ("Horizontal");
		// Only axis values past 0.5 count, and they are snapped to ±1 with the sign flipped: h of
		// 0.8 gives Rotate(-1), and h of -0.8 gives Rotate(1).
		if(Mathf.Abs (h)>0.5f)
		{
			Rotate(-1*Mathf.Sign(h));
			key_h=true;
		}else 
		if(key_h)
		{
			Rotate (0);
			key_h=false;
		}
		float v=Input.GetAxis ("Vertical");
		// The same 0.5 threshold applies without the sign flip: v of -0.7 gives Accelerate(-1).
		if(Mathf.Abs (v)>0.5f)
		{
			Accelerate (Mathf.Sign(v));
			key_v=true;
		}else
		if(key_v)
		{
			Accelerate (0);
			key_v=false;
		}
		// Turbo gets the held state every step, so it switches off on the first step after Shift
		// is released.
		if(Input.GetKey (KeyCode.LeftShift))
		{
			Turbo (true);
		}else
		{
			Turbo (false);
		}
		// Jump is true only on the step where GetKeyDown reports the press, and false on every
		// other step.
		if(Input.GetKeyDown (KeyCode.Space))
		{
			Jump (true);
		}else
		{
			Jump (false);
		}
		if(Input.GetKeyDown (KeyCode.X))
		{
			// This fires through the weapon module directly rather than through Fire().
			WeaponModule.Fire ();
		}
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="direction">Accelerate.</param>
	public void Accelerate(float direction)
	{
			EngineModule.Move(direction);
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="direction">Rotate.</param>
	public void Rotate(float direction)
	{
			SuspensionModule.Rotate(direction);
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="Use">Turbo.</param>
	public void Turbo(bool Use)
	{
		TurboModule.UsePower (Use);
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	/// <param name="Use">Jump.</param>
	public void Jump(bool Use)
	{
		JumpModule.UsePower (Use);
	}
	/// <summary>
	/// //////////////////////////////////////////////////////////////////////
	/// required Interface
	/// </summary>
	public void Fire()
	{

	}
}
