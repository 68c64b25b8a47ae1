/*
 * Turns a character's colliders solid and non-trigger, makes their bodies and the listed vehicle
 * bodies physics-driven, and launches each vehicle body upward.
 */
using UnityEngine;

public class RagdollReference : MonoBehaviour {
	public Collider[] colliders;
	public Rigidbody[] vehicleRigidbodies;

	
	void Start() {
		
	}
	public void ActivateRagdoll() {
		foreach(Collider c in colliders) {
			c.enabled = true;
			c.isTrigger = false;
		}
	}
	
	public void ActivateRigidbody() {
		foreach(Collider c in colliders) {
			c.rigidbody.isKinematic = false;
		}
	}
	
	public void ActivateVehicleRigidbody() {
		foreach(Rigidbody r in vehicleRigidbodies) {
			r.isKinematic = false;
			// Velocity is zeroed first, so each vehicle body launches from rest.
			r.rigidbody.velocity = Vector3.zero;
			r.AddForce(0, 200, 0, ForceMode.Impulse);
		}
	}
}
