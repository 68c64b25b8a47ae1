/*
 * Holds the garage's coins and unlocked cars, publishes the last awakened instance statically,
 * starts the payment manager on Start and turns a bought product id into coins or a car.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarageManager : MonoBehaviour {
	public static GarageManager instance;

	public GameObject buyCashPanel;
	public int coins;
	public HashSet<VehicleType> unlockedCars = new HashSet<VehicleType>();

	void Awake() {
		instance = this;
	}

	void Start() {
		PaymentManager.init();
	}

	public void UnlockCar(VehicleType type) {
		unlockedCars.Add(type);
	}

	// A coin pack's id names its coins ("...10000coins"); a car's id ends in its VehicleType's name.
	public void UpdatePurchase(string productId) {
		// "a.b.10000coins" gives "10000coins", adding 10000; an id with no dot is used whole.
		string name = productId.Substring(productId.LastIndexOf('.') + 1);
		if(name.EndsWith("coins")) {
			coins += int.Parse(name.Substring(0, name.Length - "coins".Length));
		} else {
			// Case is ignored; an unknown name throws, and a car already owned is not added twice.
			UnlockCar((VehicleType)Enum.Parse(typeof(VehicleType), name, true));
		}
	}

	public void CloseBuyCash() {
		buyCashPanel.SetActive(false);
	}
}
