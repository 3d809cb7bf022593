// Level1's world: ground, the player's hand, kit and tilt control, attack and weapon buttons, pickups and the
// gift panel, a parked car, a car generator with spawn points, a road of waypoints, a thug, a follower, a walker on foot
// IK, and WorldView: the host's print of what the renderer would show of the 3-D world.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Adds Level1's world to the objects BuildLevel1 made. Player, GamePanel and UserPanel are
		/// fetched by name, so this has to run after that method.
		/// </summary>
		static partial void BuildLevel1World()
		{
			var ground = Make("Ground").AddComponent<BoxCollider>();
			ground.center = new Vector3(0, -0.5f, 0);
			// A slab 500 × 1 × 500 centred at y = -0.5, so its top face lies at y = 0 (-0.5 +
			// 0.5).
			ground.size = new Vector3(500, 1, 500);

			var player = StandIn.Find("Player");
			var tpc = player.GetComponent<ThirdPersonCharacter>();
			// A mask value of 1 is bit 0, so only layer 0 counts for both the ground and the
			// player.
			tpc.groundMask = 1;
			tpc.playerMask = 1;
			Hand(player.transform);
			var kit = player.AddComponent<CharParameters>();
			kit.InventarKnife = kit.InventarDEgal = kit.InventarRPG = 1;
			kit.InventarPatronsPistol = 20;
			kit.InventarPatronsRockets = 2;
			// The controller is attached but disabled, so its Update does not run.
			player.AddComponent<AlternativeUIController>().enabled = false;

			var g = StandIn.Find("GamePanel").transform;
			Button("AttackButton", g, "Attack").gameObject.AddComponent<AttackButton>().player = tpc;
			Button("TakeGunButton", g, "Next weapon", tpc.TakeGun);

			// AddComponent returns the component, so this sets the world position of the
			// MoneyPachka object itself.
			Make("MoneyPachka").AddComponent<MoneyPachka>().transform.position = new Vector3(5, 0, 0);
			var u = StandIn.Find("UserPanel").transform;
			var buy = Button("BuyPatronsButton", u, "Buy 100 patrons");
			// The listener is the OnClick of the BayPatrons component added in the same
			// expression.
			buy.onClick.AddListener(buy.gameObject.AddComponent<BayPatrons>().OnClick);
			// GiftPanel starts inactive, so GiveMolotov and AddGold are held back from Awake until
			// a ShowPanel shows the panel.
			var gift = Make("GiftPanel", u, false);
			gift.AddComponent<GiveMolotov>();
			gift.AddComponent<AddGold>();
			Text("GiftText", gift.transform, "Gift: 20 molotovs and 1000 gold");
			Button("GiftButton", u, "Gift").gameObject.AddComponent<ShowPanel>().showPanel = gift;
			Button("CloseGiftButton", gift.transform, "OK").gameObject.AddComponent<ShowPanel>().hidePanel = gift;

			var sedan = Resources.Load<Transform>("Cars/Sedan");
			// The prefab is loaded as a Transform, so Instantiate returns the copy's Transform and
			// the rename applies to the copy.
			Object.Instantiate(sedan, new Vector3(-6, 0, 6), Quaternion.identity).name = "ParkedCar";
			var gen = Make("EmptyCarsGenerator").AddComponent<EmptyCarsGenerator>();
			gen.prefabs = new[] { sedan, Resources.Load<Transform>("Cars/Pickup") };
			// The spawn points are children of the generator, but Point sets their world
			// positions, so they land at (20, 0, 0) and (20, 0, 10).
			gen.spawnPoints = new[] { Point("CarSpawn1", gen.transform, new Vector3(20, 0, 0)), Point("CarSpawn2", gen.transform, new Vector3(20, 0, 10)) };
			var road = Make("Road").transform;
			// Three waypoints at x = 12, with z = 20, 40 and 60 for i = 1 to 3.
			var way = Enumerable.Range(1, 3).Select(i => Point("Waypoint" + i, road, new Vector3(12, 0, 20 * i)).gameObject.AddComponent<CarWayPoint>()).ToArray();
			// Each waypoint links to the next. For i = 2, (2 + 1) % 3 = 0 links Waypoint3 back to
			// Waypoint1, closing the road into a loop.
			for (int i = 0; i < way.Length; i++) way[i].list_otm.Add(way[(i + 1) % way.Length]);

			var thug = Character("Thug", new Vector3(0, 0, 6));
			thug.AddComponent<AIChar>();
			thug.AddComponent<AttackControllAI>();
			var bar = Add<Healthbar>("ThugHealth", thug.transform);
			bar.healthbar = Image("ThugHealthFill", bar.transform);
			// Unlike the player's HUD bar, this bar is marked inWorld.
			bar.inWorld = true;
			bar.showTime = 2f;
			bar.disappearingTime = 1f;
			var buddy = Character("Follower", new Vector3(0, 0, -15));
			buddy.AddComponent<AICharacter>();
			buddy.AddComponent<FollowToPlayerNPC>();

			var walker = Make("Walker");
			walker.transform.position = new Vector3(-10, 0, -10);
			walker.AddComponent<Animator>();
			walker.AddComponent<Rigidbody>();
			walker.AddComponent<DZCharController>();
			// The two feet sit 0.15 to either side of the walker's x = -10, at -10.15 and -9.85.
			Point("LeftFoot", walker.transform, new Vector3(-10.15f, 0, -10)).gameObject.AddComponent<FootPlacementData>();
			Point("RightFoot", walker.transform, new Vector3(-9.85f, 0, -10)).gameObject.AddComponent<FootPlacementData>();

			Make("AnimationEvents").AddComponent<AnimationEvents>();
			var sounds = Make("SoundPlayer").AddComponent<SoundPlayer>();
			// Each clip is one sample of one channel at 44100 Hz, not streamed, so it lasts
			// 1/44100 s.
			sounds.cutAir = AudioClip.Create("cut_air", 1, 1, 44100, false);
			sounds.punch = AudioClip.Create("punch", 1, 1, 44100, false);
			var view = Canvas("WorldView").gameObject.AddComponent<WorldView>();
			// WorldView writes lines[0] to lines[7] by index, so this order fixes which Text shows
			// what: player, weapon, car, cars, thug, follower, walker, effects.
			view.lines = new[] { "ViewPlayer", "ViewWeapon", "ViewCar", "ViewCars", "ViewThug", "ViewFollower", "ViewWalker", "ViewEffects" }
				.Select(n => Text(n, view.transform)).ToArray();
		}

		static GameObject Character(string name, Vector3 at)
		{
			var go = Make(name);
			// The position must be set before Hand, because Hand places the hand from
			// body.position.
			go.transform.position = at;
			Hand(go.transform);
			var tpc = go.AddComponent<ThirdPersonCharacter>();
			tpc.groundMask = tpc.playerMask = 1;
			go.AddComponent<Inventory>();
			return go;
		}

		// The right hand holds the weapon with its barrel (the fire spot's -x) along the body's forward.
		static void Hand(Transform body)
		{
			// The offset is added in world axes to the body's world position. A body at (0, 0, 6)
			// gets its hand at (0.2, 1.2, 6.3).
			var hand = Point("RightHand", body, body.position + new Vector3(0.2f, 1.2f, 0.3f));
			// A 90° yaw turns local +x to the parent's -z, so local -x points along +z.
			hand.localRotation = Quaternion.Euler(0, 90, 0);
		}

		static Transform Point(string name, Transform parent, Vector3 at)
		{
			// Point uses a plain GameObject, so it gets no RectTransform. The world position is
			// set after parenting, so `at` is where the point ends up.
			var t = new GameObject(name).transform;
			t.SetParent(parent, false);
			t.position = at;
			return t;
		}
	}

	/// The NPCs' blow clips' MakeUdar event, which the stand-in's animator cannot play: sent when an AI character's
	/// kick or punch trigger is set, or its blow starts.
	public class AnimationEvents : MonoBehaviour
	{
		/// <summary>
		/// Holds the animators whose Attack bool is on. A held Attack then sends MakeUdar once per
		/// blow instead of every frame.
		/// </summary>
		readonly System.Collections.Generic.HashSet<Animator> blowing = new System.Collections.Generic.HashSet<Animator>();

		void LateUpdate()
		{
			foreach (var npc in FindObjectsOfType<AICharacter>())
			{
				var anim = npc.GetComponent<Animator>();
				// Kick triggers are read as bools and then reset, so each kick trigger sends
				// MakeUdar once.
				bool kick = anim.GetBool("KikFootType1") || anim.GetBool("KikFootType2"), blow = anim.GetBool("Attack");
				anim.ResetTrigger("KikFootType1");
				anim.ResetTrigger("KikFootType2");
				// && binds tighter than ||. On a kick frame Add is skipped, so an Attack held on
				// that frame is recorded and sent on the next.
				if (kick || blow && blowing.Add(anim)) npc.SendMessage("MakeUdar");
				// Dropping the animator once Attack clears lets the next blow send again.
				if (!blow) blowing.Remove(anim);
			}
		}
	}

	/// The attack button as the scene's EventTrigger wires it: pressed → Attake, released → StopAttake. The stand-in's
	/// animator plays no clip, so this sends the blow clip's MakeUdar event when a kick, punch or knife blow starts.
	public class AttackButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public ThirdPersonCharacter player;

		public void OnPointerDown(PointerEventData data)
		{
			var anim = player.GetComponent<Animator>();
			// The kick triggers are reset before Attake, so the check below sees only triggers set
			// by this press.
			anim.ResetTrigger("KikFootType1");
			anim.ResetTrigger("KikFootType2");
			player.Attake();
			bool blow = anim.GetBool("KikFootType1") || anim.GetBool("KikFootType2") || anim.GetBool("Attack");
			// MakeUdar is sent only for weapon IDs at or below knife in the enum's order.
			if (blow && player.currentWeapon.weaponID <= Weapon.WeaponID.knife) player.SendMessage("MakeUdar");
		}

		public void OnPointerUp(PointerEventData data) { player.StopAttake(); }
	}

	/// What the renderer would show of the 3-D world, one Text a thing, so that `screen` prints it.
	public class WorldView : MonoBehaviour
	{
		public Text[] lines;
		/// <summary>
		/// Holds the name of the last car reported by OnCarSpawned. It reads "none" until the first
		/// report.
		/// </summary>
		string reported = "none";

		/// <summary>
		/// The handler is added on enable and removed on disable, so a disabled view gets no spawn
		/// reports.
		/// </summary>
		void OnEnable() { TrafficEventMaster.Instance.OnCarSpawned += Reported; }
		void OnDisable() { TrafficEventMaster.Instance.OnCarSpawned -= Reported; }
		void Reported(CarLife car) { reported = car.name; }

		/// <summary>
		/// Up to two decimals in the invariant culture: 1.234 gives "1.23" and 2 gives "2".
		/// </summary>
		static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
		/// <summary>
		/// Only x and z are printed; height is left out.
		/// </summary>
		static string At(Transform t) { return "(" + N(t.position.x) + ", " + N(t.position.z) + ")"; }
		static string Body(GameObject go)
		{
			var a = go.GetComponent<Animator>();
			return At(go.transform) + " facing " + N(go.transform.eulerAngles.y) + "°, Forward " + N(a.GetFloat("Forward")) + ", Turn " + N(a.GetFloat("Turn"))
				+ (go.GetComponent<RagdollHelper>().ragdolled ? ", fallen" : ", standing");
		}

		void LateUpdate()
		{
			var p = CharParameters.inst;
			// Nothing is written until CharParameters.inst exists.
			if (!p) return;
			var tpc = p.GetComponent<ThirdPersonCharacter>();
			var car = CarEnterBtn.inst ? CarEnterBtn.inst.GetTargetCar() : null;
			lines[0].text = "Player " + Body(p.gameObject) + ", stamina " + N(tpc.staminaParam) + ", health " + N(p.GetComponent<CharLife>().CurrentHealth) + ", gold " + p.Money;
			var w = tpc.currentWeapon;
			lines[1].text = w ? "Weapon " + w.weaponID + " " + w.WeaponAmmo + "/" + w.maxWeaponAmmo + (w.reloading ? ", reloading" : "") : "Weapon none";
			lines[2].text = car ? "Driving " + car.name + ", health " + N(car.GetComponent<CarLife>().CurrentHealth) : "On foot";
			// Where(c => c) uses Unity's bool test on objects, which drops destroyed cars from the
			// list.
			lines[3].text = "Parked cars: " + string.Join(", ", StayCar.listCarControllers.Where(c => c).Select(c => c.name + " #" + c.id + " " + At(c.transform))) + "; last reported " + reported;
			var thug = StandIn.Find("Thug");
			lines[4].text = thug ? "Thug " + Body(thug) + ", health " + N(thug.GetComponent<CharLife>().CurrentHealth) + (thug.GetComponent<Animator>().GetBool("MachineGunMode") ? ", gun pose" : "") : "Thug gone";
			var buddy = StandIn.Find("Follower");
			lines[5].text = !buddy ? "Follower gone" : "Follower " + buddy.GetComponent<FollowToPlayerNPC>().stageNPC + " " + Body(buddy) + ", " + N(Vector3.Distance(buddy.transform.position, p.transform.position)) + " m from the player";
			var walker = StandIn.Find("Walker");
			// With no walker found, lines[6] keeps its last text. The thug and follower lines
			// print "gone" instead.
			if (walker) lines[6].text = "Walker " + At(walker.transform) + ", feet " + string.Join("/", walker.GetComponentsInChildren<FootPlacementData>().Select(f => f.onGraund)) + (walker.GetComponent<Rigidbody>().useGravity ? ", falling" : ", held up");
			// Effects are matched by their clone names, so only instantiated Explosion and Sparks
			// copies are listed.
			var fx = StandIn.SceneObjects.Where(o => o.name == "Explosion(Clone)" || o.name == "Sparks(Clone)").Select(o => o.name.Replace("(Clone)", "") + " at " + At(o.transform)).ToArray();
			lines[7].text = fx.Length > 0 ? string.Join(", ", fx) : "No explosion";
		}
	}
}
