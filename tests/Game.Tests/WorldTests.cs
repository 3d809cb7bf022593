/*
 * Plays the Level1 scene, registered through Host.Scenes, and drives it as a player would: the
 * mobile joystick, device tilt and touch, and the attack, take-gun, gift, buy and car enter
 * buttons. Each test restarts the level with a fixed balance and moves the player with Put. It
 * then checks the Animator, health bars, stamina, weapon and stock in CharParameters, the money
 * bundle, the parked and generated cars, traffic spawning, waypoints and the follower. Time moves
 * only through StandIn's frames and waits, so the distances and durations below decide each
 * outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

namespace Game.Tests
{
	public class WorldTests : StandInTest
	{
		static GameObject Go(string name) { return StandIn.Find(name); }
		/// <summary>
		/// Click fails the test, naming the object, if the click did not land. It then runs three
		/// frames so the button's effects are in place.
		/// </summary>
		static void Click(string name) { Assert.True(StandIn.Click(Go(name)), name); StandIn.Frames(3); }
		static string Shown(string name) { return Go(name).GetComponent<Text>().text; }
		/// <summary>
		/// Kit is the player's CharParameters, which holds money and weapon stock.
		/// </summary>
		static CharParameters Kit { get { return CharParameters.inst; } }
		static float Health(string name) { return Go(name).GetComponent<CharLife>().CurrentHealth; }
		static void Put(string name, float x, float z) { Go(name).transform.position = new Vector3(x, 0, z); }

		static ThirdPersonCharacter StartLevel()
		{
			// Balance and patron count are static and are set before the load, so each level
			// starts with 1000 and no patrons.
			Balance.balance = 1000;
			PatronsText.patronsCount = 0;
			Host.Scenes.Register();
			StandIn.LoadScene("Level1");
			StandIn.Frames(5);
			return Kit.GetComponent<ThirdPersonCharacter>();
		}

		[Fact]
		public void JoystickWalksThePlayerWhoPunchesAndShootsTheThug()
		{
			var tpc = StartLevel();
			var anim = tpc.GetComponent<Animator>();
			// Dragging the joystick up sets Forward to 1, and releasing it returns Forward to 0.
			StandIn.Drag(Go("MobileJoystick"), new Vector2(0, 100));
			StandIn.Frames(3);
			Assert.Equal(1f, anim.GetFloat("Forward"), 2);
			StandIn.Release(Go("MobileJoystick"));
			StandIn.Frames(3);
			Assert.Equal(0f, anim.GetFloat("Forward"), 2);
			// Input is taken relative to the camera, so with the camera turned 90° the same drag
			// becomes a full turn.
			Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
			StandIn.Drag(Go("MobileJoystick"), new Vector2(0, 100));
			StandIn.Frames(1);
			Assert.Equal(1f, anim.GetFloat("Turn"), 2);
			StandIn.Release(Go("MobileJoystick"));
			Camera.main.transform.rotation = Quaternion.identity;
			StandIn.Frames(3);

			// 1.1 units from the thug's front: within the blow's reach.
			Put("Player", 0, 4.6f);
			StandIn.Frames(2);
			Click("AttackButton");
			// A bare punch takes 20 of the thug's 100 health, so the thug's bar shows 0.8. The
			// punch also spends 0.025 stamina.
			Assert.Equal(80f, Health("Thug"));
			Assert.Equal(0.8f, Go("ThugHealthFill").GetComponent<Image>().fillAmount, 2);
			Assert.Equal(0.975f, tpc.staminaParam, 2);

			// Two presses step from bare hands through the knife to the pistol.
			Click("TakeGunButton");
			Click("TakeGunButton");
			Assert.Equal(Weapon.WeaponID.pistol, tpc.currentWeapon.weaponID);
			Assert.Equal("12", Shown("GunAmmo"));
			Click("AttackButton");
			Assert.Equal(60f, Health("Thug"));
			Assert.Equal(7, tpc.currentWeapon.WeaponAmmo);
			Click("TakeGunButton");
			Click("AttackButton");
			Assert.Equal(Weapon.WeaponID.rocketgun, tpc.currentWeapon.weaponID);
			Assert.Equal(5.7f, Go("Explosion(Clone)").transform.position.z, 2);

			var fill = Go("HealthFill").GetComponent<Image>();
			// 30 damage from 100 leaves 0.7 on the bar. The bar is shown fully opaque and fades
			// below 0.1 alpha within 3.2 s.
			Kit.GetComponent<CharLife>().TakeDamage(30);
			StandIn.Step();
			Assert.Equal(0.7f, fill.fillAmount, 2);
			Assert.Equal(1f, fill.color.a);
			StandIn.Wait(3.2f);
			Assert.True(fill.color.a < 0.1f);

			// A character with no inventory holds no weapon: its blow is bare-handed.
			var brawler = new GameObject("Brawler");
			new GameObject("RightHand").transform.SetParent(brawler.transform);
			brawler.transform.position = tpc.transform.position - tpc.transform.forward;
			brawler.transform.rotation = tpc.transform.rotation;
			brawler.AddComponent<ThirdPersonCharacter>().playerMask = 1;
			StandIn.Frames(2);
			// The brawler stands one unit behind the player, facing the same way. Its blow takes
			// 20, so 70 − 20 = 50, the same as the player's bare punch.
			brawler.SendMessage("MakeUdar");
			Assert.Equal(50f, Kit.GetComponent<CharLife>().CurrentHealth);
		}

		[Fact]
		public void StaminaIsKeptWhileWalkingRegainedAtRestSpentByBlowsAndItsLackFellsTheWalker()
		{
			var tpc = StartLevel();
			// At rest, stamina rises 0.01 in one second, from 0.5 to 0.51; walking holds it there.
			tpc.staminaParam = 0.5f;
			StandIn.Wait(1f);
			Assert.Equal(0.51f, tpc.staminaParam, 3);
			StandIn.Drag(Go("MobileJoystick"), new Vector2(0, 100));
			StandIn.Wait(1f);
			Assert.Equal(0.51f, tpc.staminaParam, 3);

			tpc.staminaParam = 0.01f;
			// At 0.01 stamina the blow is refused: stamina is unchanged and neither kick flag is
			// set.
			Click("AttackButton");
			Assert.Equal(0.01f, tpc.staminaParam, 2);
			Assert.False(tpc.GetComponent<Animator>().GetBool("KikFootType1") || tpc.GetComponent<Animator>().GetBool("KikFootType2"));

			Assert.False(tpc.GetComponent<RagdollHelper>().ragdolled);
			// At zero stamina the player falls into ragdoll on the next frame.
			tpc.staminaParam = 0f;
			StandIn.Step();
			Assert.True(tpc.GetComponent<RagdollHelper>().ragdolled);
		}

		[Fact]
		public void BlowsReachOnlyACharacterCloseInFrontAndTheKnifeCutsHarder()
		{
			var tpc = StartLevel();
			// At z 3 the thug is out of reach. At z 5 the knife takes 25, more than the punch's
			// 20.
			Put("Player", 0, 3);
			StandIn.Frames(2);
			Click("AttackButton");
			Assert.Equal(100f, Health("Thug"));
			Put("Player", 0, 5);
			StandIn.Frames(2);
			Click("TakeGunButton");
			Assert.Equal(Weapon.WeaponID.knife, tpc.currentWeapon.weaponID);
			Click("AttackButton");
			Assert.Equal(75f, Health("Thug"));
		}

		[Fact]
		public void TakeGunSkipsWeaponsNotOwnedWrapsToBareHandsAndTakesMolotovsOnceGiven()
		{
			var tpc = StartLevel();
			var order = new System.Collections.Generic.List<Weapon.WeaponID>();
			// With no molotovs, the cycle goes knife, pistol, rocket gun and back to bare hands.
			for (int i = 0; i < 4; i++) { Click("TakeGunButton"); order.Add(tpc.currentWeapon.weaponID); }
			Assert.Equal(new[] { Weapon.WeaponID.knife, Weapon.WeaponID.pistol, Weapon.WeaponID.rocketgun, Weapon.WeaponID.noWeapon }, order);
			// The gift gives 20 molotovs. Four more presses pass the other three weapons to reach
			// the molotov, and arming it takes one from stock: 20 − 1 = 19.
			Click("GiftButton");
			Assert.Equal("20", Shown("MolotovCount"));
			Click("TakeGunButton");
			Click("TakeGunButton");
			Click("TakeGunButton");
			Click("TakeGunButton");
			Assert.Equal(Weapon.WeaponID.molotov, tpc.currentWeapon.weaponID);
			Assert.Equal(19, Kit.InventarMolotov);
		}

		[Fact]
		public void AmmoIsTakenFromTheStockReloadedWhenEmptyAndReturnedOnSwitch()
		{
			var tpc = StartLevel();
			// Arming the pistol loads 8 of the 10 rounds, leaving 2 in stock.
			Kit.InventarPatronsPistol = 10;
			Click("TakeGunButton");
			Click("TakeGunButton");
			Assert.Equal(8, tpc.currentWeapon.WeaponAmmo);
			Assert.Equal(2, Kit.InventarPatronsPistol);

			// Three seconds of fire empty the pistol, start its reload and kill the thug. The
			// reload then takes the last 2 rounds from stock.
			tpc.Attake();
			StandIn.Wait(3f);
			Assert.Equal(0, tpc.currentWeapon.WeaponAmmo);
			Assert.True(tpc.currentWeapon.reloading);
			Assert.True(tpc.GetComponent<Animator>().GetBool("Reload"));
			Assert.Equal(0f, Health("Thug"));
			tpc.StopAttake();
			StandIn.Wait(1.1f);
			Assert.Equal(2, tpc.currentWeapon.WeaponAmmo);
			Assert.Equal(0, Kit.InventarPatronsPistol);

			// Switching away returns the 2 loaded rounds to stock. The rocket gun loads 1 rocket,
			// and 1 stays in stock.
			Click("TakeGunButton");
			Assert.Equal(2, Kit.InventarPatronsPistol);
			Assert.Equal(1, tpc.currentWeapon.WeaponAmmo);
			Assert.Equal(1, Kit.InventarPatronsRockets);

			// A weapon switched in while the rocket gun reloads keeps the round it was loaded with.
			Kit.InventarMolotov = 3;
			// One rocket is fired, so the rocket gun is reloading when the molotov is taken. The
			// molotov loads 1 of 3, and rocket stock stays at 1.
			tpc.Attake();
			StandIn.Frames(2);
			tpc.StopAttake();
			Assert.True(tpc.currentWeapon.reloading);
			Click("TakeGunButton");
			Assert.Equal(Weapon.WeaponID.molotov, tpc.currentWeapon.weaponID);
			StandIn.Wait(2.5f);
			Assert.Equal(1, tpc.currentWeapon.WeaponAmmo);
			Assert.Equal(2, Kit.InventarMolotov);
			Assert.Equal(1, Kit.InventarPatronsRockets);
		}

		[Fact]
		public void TiltSteersOnlyPastItsThresholdAndATouchWalksForward()
		{
			var tpc = StartLevel();
			// The tilt controller takes over from the joystick controller.
			tpc.GetComponent<ThirdPersonUserControl>().enabled = false;
			tpc.GetComponent<AlternativeUIController>().enabled = true;
			var anim = tpc.GetComponent<Animator>();
			// A sideways tilt of 0.2 gives no turn. At 0.6 the tilt passes the threshold and is
			// used as Turn, turning the player.
			StandIn.SetAcceleration(new Vector3(0.2f, 0, 0));
			StandIn.Frames(2);
			Assert.Equal(0f, anim.GetFloat("Turn"));
			StandIn.SetAcceleration(new Vector3(0.6f, 0, 0));
			StandIn.Frames(2);
			Assert.Equal(0.6f, anim.GetFloat("Turn"), 2);
			Assert.True(tpc.transform.eulerAngles.y > 0f);
			// A held touch walks the player forward.
			StandIn.SetMouse(0, true, Vector2.zero);
			StandIn.Frames(2);
			Assert.True(anim.GetFloat("Forward") > 0.7f);
		}

		[Fact]
		public void BundlePatronsGiftAndCharacterPanel()
		{
			StartLevel();
			// One second at the bundle is not enough: the player leaves and nothing is paid. 2.2 s
			// there pays 100 and removes the bundle.
			Put("Player", 5, 0);
			StandIn.Wait(1f);
			Put("Player", 10, 0);
			StandIn.Wait(2.2f);
			Assert.Equal(0, Kit.Money);
			Put("Player", 5, 0);
			StandIn.Wait(2.2f);
			Assert.Equal(100, Kit.Money);
			Assert.Null(Go("MoneyPachka"));

			// Patrons cost 100 of the 1000 balance, leaving 900, and the new balance is saved in
			// PlayerPrefs under balance.
			Click("BuyPatronsButton");
			StandIn.Wait(0.6f);
			Assert.Equal("900", Shown("Balance"));
			Assert.Equal("100", Shown("PatronsText"));
			Assert.Equal(900, PlayerPrefs.GetInt("balance"));

			// The gift adds 20 molotovs and 1000 money: 100 + 1000 = 1100.
			Click("GiftButton");
			Assert.Equal("20", Shown("MolotovCount"));
			Assert.Equal(1100, Kit.Money);
			Click("CloseGiftButton");
			Assert.False(Go("GiftPanel").activeSelf);

			AchievementsManager.AddXP(5000);
			StandIn.Frames(3);
			// The character panel pauses the game with timeScale 0, and closing it resumes at 1.
			Click("CharacterButton");
			Assert.True(Go("CharacterPanel").activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, Go("CharacterGlow").GetComponent<Image>().color.a);
			Click("CloseCharacterButton");
			Assert.False(Go("CharacterPanel").activeSelf);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void ABundleTakenByAnotherCharacterPaysNothingAndShortBalanceBuysNothing()
		{
			StartLevel();
			var buddy = Go("Follower");
			// With user control added, the follower can take the bundle. It removes the bundle,
			// and the player is paid nothing.
			buddy.AddComponent<ThirdPersonUserControl>();
			buddy.transform.position = new Vector3(5, 0, 0.5f);
			StandIn.Wait(5f);
			Assert.Null(Go("MoneyPachka"));
			Assert.Equal(0, Kit.Money);

			// At 50 the 100 price cannot be paid, so balance and patrons are unchanged.
			Balance.balance = 50;
			Click("BuyPatronsButton");
			Assert.Equal(50, Balance.balance);
			Assert.Equal(0, PatronsText.patronsCount);
		}

		[Fact]
		public void EnterAndLeaveTheParkedCarCrashItAndSeeTheGeneratedCars()
		{
			StartLevel();
			Assert.False(Go("CarEnterBtn").activeSelf);
			// The enter button appears only with the player in reach of the parked car: at z 4.5,
			// not at 3.9.
			Put("Player", -6, 4.5f);
			StandIn.Frames(2);
			Assert.True(Go("CarEnterBtn").activeSelf);
			CharLife gotIn = null;
			CarLife leftCar = null;
			// The enter and leave events carry the player's CharLife and the car's CarLife.
			CarEnterBtn.inst.OnGetInTheCar.AddListener((p, c) => gotIn = p);
			CarEnterBtn.inst.OnGetOutTheCar.AddListener((p, c) => leftCar = c);
			Click("CarEnterBtn");
			var car = Go("ParkedCar");
			Assert.Same(Kit.GetComponent<CharLife>(), gotIn);
			Assert.False(Kit.gameObject.activeSelf);
			Assert.Equal(car.transform, CarEnterBtn.inst.GetTargetCar());
			Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);

			car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 14);
			var wall = Go("Ground").GetComponent<Collider>();
			// Hitting the ground at speed 14 takes 7 of the car's 100 health. It spawns sparks
			// that are gone within 0.6 s.
			StandIn.Collide(car, wall, Vector3.one);
			Assert.Equal(93f, car.GetComponent<CarLife>().CurrentHealth);
			Assert.NotNull(Go("Sparks(Clone)"));
			StandIn.Wait(0.6f);
			Assert.Null(Go("Sparks(Clone)"));

			car.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// Leaving a stopped car shows the player again at (−8, 0, 6) and clears the target
			// car.
			Click("CarEnterBtn");
			Assert.True(Kit.gameObject.activeSelf);
			Assert.Null(CarEnterBtn.inst.GetTargetCar());
			Assert.Same(car.GetComponent<CarLife>(), leftCar);
			Assert.Equal(new Vector3(-8, 0, 6), Kit.transform.position);

			// The generated cars are the clones. Sedan gets id 0, and the other gets 1.
			var spawned = StayCar.listCarControllers.FindAll(c => c && c.name.EndsWith("(Clone)"));
			Assert.Equal(2, spawned.Count);
			foreach (var c in spawned) Assert.Equal(c.name == "Sedan(Clone)" ? 0 : 1, c.id);
			Assert.Contains("last reported", Shown("ViewCars"));
		}

		[Fact]
		public void TheEnterButtonShowsOnlyForAParkedOrSlowCarInReachThatIsNotRacing()
		{
			StartLevel();
			var btn = Go("CarEnterBtn");
			var car = Go("ParkedCar");
			Put("Player", -6, 3.9f);
			StandIn.Frames(2);
			Assert.False(btn.activeSelf);
			// With StayCar off and the controller on, the car counts as driven. Stopped, it shows
			// the button; at speed 1 it hides it, and a CarRacing component hides it too.
			car.GetComponent<StayCar>().enabled = false;
			car.GetComponent<RCC_CarControllerV3>().enabled = true;
			Put("Player", -6, 4.5f);
			StandIn.Frames(2);
			Assert.True(btn.activeSelf);
			car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
			StandIn.Frames(2);
			Assert.False(btn.activeSelf);
			car.GetComponent<Rigidbody>().velocity = Vector3.zero;
			car.AddComponent<Quest.Racing.CarRacing>();
			StandIn.Frames(2);
			Assert.False(btn.activeSelf);
		}

		[Fact]
		public void CrashDamageFollowsTheOtherBodysSpeedAndMassAndSmallHitsMakeNoSparks()
		{
			StartLevel();
			var car = Go("ParkedCar");
			var other = StayCar.listCarControllers.Find(c => c && c.name.EndsWith("(Clone)")).gameObject;
			other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
			StandIn.Collide(car, other.GetComponent<Collider>(), Vector3.zero);
			// Damage is the other body's speed times its mass over 1000, so at speed 2 a mass of
			// 1500 would take 3 health. A hit this small makes no sparks.
			Assert.Equal(100f - 2f * other.GetComponent<Rigidbody>().mass / 1000f, car.GetComponent<CarLife>().CurrentHealth, 3);
			Assert.Null(Go("Sparks(Clone)"));
		}

		[Fact]
		public void ASpawnPointRefillsOnlyWhenItsCarHasLeftAndWaypointsLeadOnAndClone()
		{
			StartLevel();
			int spawned = 0;
			System.Action<CarLife> count = c => spawned++;
			// The handler is removed in finally because the event lives on the shared Instance.
			TrafficEventMaster.Instance.OnCarSpawned += count;
			try
			{
				// While the clone stays near its spawn point, no car is made. Once it is moved to
				// x 40, one car spawns within 5 s.
				StandIn.Wait(5f);
				Assert.Equal(0, spawned);
				StayCar.listCarControllers.Find(c => c && c.name.EndsWith("(Clone)")).transform.position = new Vector3(40, 0, 0);
				StandIn.Wait(5f);
				Assert.Equal(1, spawned);
			}
			finally { TrafficEventMaster.Instance.OnCarSpawned -= count; }

			var w1 = Go("Waypoint1").GetComponent<CarWayPoint>();
			Assert.Same(Go("Waypoint2").GetComponent<CarWayPoint>(), w1.GetNext());
			// CloneWaypoint adds a copy named Waypoint to w1's list, here at index 1. The copy has
			// an empty list, so its GetNext returns the copy itself.
			w1.SendMessage("CloneWaypoint");
			var clone = w1.list_otm[1];
			Assert.Equal("Waypoint", clone.name);
			Assert.Empty(clone.list_otm);
			Assert.Same(clone, clone.GetNext());
		}

		[Fact]
		public void FollowerWakesFollowsStopsCloseAndHolds_TheGunmanPoseAndTheWalkersFeet()
		{
			StartLevel();
			var buddy = Go("Follower");
			var anim = buddy.GetComponent<Animator>();
			// The follower lies ragdolled until the player comes near. With the player at z −7 it
			// stands and follows at Forward 1.
			StandIn.Wait(2f);
			Assert.True(buddy.GetComponent<RagdollHelper>().ragdolled);
			Put("Player", 0, -7);
			StandIn.Wait(1.5f);
			Assert.Equal(FollowToPlayerNPC.STAGE.FOLLOW, buddy.GetComponent<FollowToPlayerNPC>().stageNPC);
			Assert.False(buddy.GetComponent<RagdollHelper>().ragdolled);
			Assert.Equal(1f, anim.GetFloat("Forward"), 2);
			// It stops close to the player and walks at half pace with the player raised to y 2.
			// An inactive player stops it.
			Put("Player", 0, -13.6f);
			StandIn.Frames(3);
			Assert.Equal(0f, anim.GetFloat("Forward"), 2);
			Kit.transform.position = new Vector3(0, 2, -14.5f);
			StandIn.Frames(3);
			Assert.Equal(0.5f, anim.GetFloat("Forward"), 2);
			Put("Player", 0, -10);
			Kit.gameObject.SetActive(false);
			StandIn.Frames(3);
			Assert.Equal(0f, anim.GetFloat("Forward"), 2);

			// The thug holds the machine gun pose. The walker floats with gravity off, rising at
			// 0.1, until its left foot is lifted a unit, which turns gravity on.
			Assert.True(Go("Thug").GetComponent<Animator>().GetBool("MachineGunMode"));
			var walker = Go("Walker");
			Assert.False(walker.GetComponent<Rigidbody>().useGravity);
			Assert.Equal(0.1f, walker.GetComponent<Rigidbody>().velocity.y, 3);
			Go("LeftFoot").transform.position += Vector3.up;
			StandIn.Frames(2);
			Assert.True(walker.GetComponent<Rigidbody>().useGravity);
		}
	}
}
