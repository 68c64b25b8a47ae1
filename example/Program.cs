// Plays the engine's part: builds the game's objects and sets them going.
using System;
using UnityEngine;

GameObject garageObject = new GameObject();
GarageManager garage = garageObject.AddComponent<GarageManager>();
garage.buyCashPanel = new GameObject();
// Awake then Start, the engine's order, so GarageManager.instance is set before the payment
// manager starts.
garageObject.SendMessage("Awake");
garageObject.SendMessage("Start");
// Each argument is tried as a product id; the store's Paid flag is left false, so every purchase
// reports failure and the coins and cars printed stay at zero and none.
foreach(string productId in args) {
	PaymentManager.buyItem(productId);
}
PaymentManager.RestorePurchases();
Console.WriteLine("coins: " + garage.coins + ", cars: " + string.Join(", ", garage.unlockedCars));

GameObject car = new GameObject();
Collider collider = car.AddComponent<Collider>();
Rigidbody vehicle = car.AddComponent<Rigidbody>();
RagdollReference ragdoll = car.AddComponent<RagdollReference>();
ragdoll.colliders = new[] { collider };
ragdoll.vehicleRigidbodies = new[] { vehicle };
ragdoll.ActivateRagdoll();
ragdoll.ActivateRigidbody();
ragdoll.ActivateVehicleRigidbody();
Console.WriteLine("collider enabled: " + collider.enabled + ", trigger: " + collider.isTrigger + ", vehicle velocity: " + vehicle.velocity);

GameObject root = new GameObject();
GameObject holder = new GameObject();
// Root is printed because the tests expect a non-test build to turn the holder's root off; with
// the default test build they expect the screen hidden and root still active.
holder.transform.parent = root.transform;
GameObject screen = new GameObject();
holder.AddComponent<TimeOut>().timeOut = screen;
holder.SendMessage("Start");
holder.SendMessage("Update");
Console.WriteLine("time-out screen shows: " + screen.activeSelf + ", root active: " + root.activeSelf);
