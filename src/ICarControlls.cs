using System.Collections;

/// <summary>
/// The commands a car takes. Courotine (optional) runs a routine on the car.
/// </summary>
public interface ICarControlls
{
	void Accelerate(float direction);
	void Rotate(float direction);
	void Turbo(bool Use);
	void Jump(bool Use);
	void Fire();
	void Courotine(IEnumerator _courotine, bool play = true);
}
