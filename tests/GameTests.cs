/*
 * Drives the game's scripts with xUnit through the host's AddComponent and SendMessage. Store
 * tests set the shared store's Paid flag, buy or restore through PaymentManager and read pop-ups
 * from redirected console output. The ragdoll test checks what the three activation calls undo,
 * and the time-out tests run Start and one Update under both settings of Database.isTestBuild.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The store's state is static, as in the game: its tests stay in one class.
public class StoreTests {
	/// <summary>
	/// Created once per process, so its products, Paid flag and purchase list carry over between
	/// these tests.
	/// </summary>
	static IOSInAppPurchaseManager Store => ISN_Singleton<IOSInAppPurchaseManager>.Instance;

	static GarageManager StartedGarage() {
		GameObject garage = new GameObject();
		GarageManager manager = garage.AddComponent<GarageManager>();
		manager.buyCashPanel = new GameObject();
		garage.SendMessage("Awake");
		garage.SendMessage("Start");
		return manager;
	}

	// Only the store's tests print: the pop-ups are read from the console.
	static string Shown(Action action) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	[Fact]
	public void GarageStartRegistersProductsAndListenersOnce() {
		StartedGarage();
		GarageManager garage = StartedGarage();
		// Two garage starts must still leave 11 products, and one 10000 pack must add 10000, not
		// 20000, so nothing is registered twice.
		Assert.Equal(11, Store.Products.Count);
		Assert.All(Store.Products, p => Assert.True(p.IsAvaliable));
		Store.Paid = true;
		PaymentManager.buyItem(PaymentManager.CASH_10000);
		Assert.Equal(10000, garage.coins);
	}

	[Fact]
	public void BuyGivesWhatIsPaidForOnly() {
		GarageManager garage = StartedGarage();
		Store.Paid = true;
		// Every const field of PaymentManager is taken as a product id, so a new product constant
		// changes the totals below.
		foreach(FieldInfo product in typeof(PaymentManager).GetFields().Where(f => f.IsLiteral)) {
			PaymentManager.buyItem((string)product.GetValue(null));
		}
		Assert.Equal(720000, garage.coins);
		Assert.Equal(Enum.GetValues<VehicleType>(), garage.unlockedCars.OrderBy(c => c));
		Assert.False(garage.buyCashPanel.activeSelf);

		garage = StartedGarage();
		string shown = Shown(() => {
			PaymentManager.buyItem("unknown");
			Store.Paid = false;
			PaymentManager.buyItem(PaymentManager.CASH_10000);
			PaymentManager.buyItem(PaymentManager.MINI_FJ);
		});
		Assert.Equal(0, garage.coins);
		Assert.Empty(garage.unlockedCars);
		// Three pop-ups: the unknown id and the two unpaid buys each give one.
		Assert.Equal(3, shown.Split("[Check Your Internet]").Length - 1);
	}

	[Fact]
	public void RestoreUnlocksBoughtCarsAgainWithoutCoins() {
		StartedGarage();
		Store.Paid = true;
		PaymentManager.buyItem(PaymentManager.ROCK_CREEPER);
		PaymentManager.buyItem(PaymentManager.CASH_60000);
		GarageManager garage = StartedGarage();
		// The second garage starts with nothing, so its car can only come from the restore, and 0
		// coins shows the 60000 pack is not granted again.
		string shown = Shown(PaymentManager.RestorePurchases);
		Assert.Contains(VehicleType.RockCreeper, garage.unlockedCars);
		Assert.Equal(0, garage.coins);
		Assert.Contains("[Success] Restore Completed", shown);
	}
}

public class RagdollTests {
	[Fact]
	public void CrashFreesTheRagdollAndLaunchesTheVehicle() {
		GameObject bone = new GameObject();
		Collider collider = bone.AddComponent<Collider>();
		Rigidbody boneBody = bone.AddComponent<Rigidbody>();
		collider.enabled = false;
		collider.isTrigger = true;
		boneBody.isKinematic = true;
		GameObject car = new GameObject();
		Rigidbody vehicle = car.AddComponent<Rigidbody>();
		vehicle.isKinematic = true;
		vehicle.velocity = new Vector3(5, -3, 1);
		RagdollReference ragdoll = car.AddComponent<RagdollReference>();
		ragdoll.colliders = new[] { collider };
		ragdoll.vehicleRigidbodies = new[] { vehicle };

		ragdoll.ActivateRagdoll();
		ragdoll.ActivateRigidbody();
		ragdoll.ActivateVehicleRigidbody();

		Assert.True(collider.enabled);
		Assert.False(collider.isTrigger);
		Assert.False(boneBody.isKinematic);
		Assert.False(vehicle.isKinematic);
		// (0, 200, 0), not (5, 197, 1): the earlier velocity must be gone, not added to.
		Assert.Equal(new Vector3(0, 200, 0), vehicle.velocity);
	}
}

public class TimeOutTests {
	static GameObject screen;

	static GameObject StartedRoot() {
		GameObject root = new GameObject();
		GameObject holder = new GameObject();
		holder.transform.parent = root.transform;
		screen = new GameObject();
		holder.AddComponent<TimeOut>().timeOut = screen;
		holder.SendMessage("Start");
		holder.SendMessage("Update");
		return root;
	}

	[Fact]
	public void TestBuildHidesTheScreenBeforeTheTimeOut() {
		Assert.True(StartedRoot().activeSelf);
		Assert.False(screen.activeSelf);
	}

	[Fact]
	public void OtherBuildsTurnTheRootOff() {
		Database.isTestBuild = false;
		try {
			Assert.False(StartedRoot().activeSelf);
		} finally {
			// isTestBuild is static and shared, so it is reset even if the assert fails; the other
			// test relies on its default true.
			Database.isTestBuild = true;
		}
	}
}
