using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public GameObject ParticleObj; //Объект Particle System для взрыва.
	
	public void Start() {
		// The effect is hidden at start and shown only when a collider on the "Car" layer enters
		// the trigger; it is never turned off again here.
		if (ParticleObj != null)
			ParticleObj.SetActive(false); //Отключим на время эффект Particle System!
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == LayerMask.NameToLayer("Car")) 
		{ //Если игрок пересек границы коллайдера.
            if (ParticleObj != null)
			    ParticleObj.SetActive(true); //Включаем Particle System для эффекта взрыва!
		}
	}
}
