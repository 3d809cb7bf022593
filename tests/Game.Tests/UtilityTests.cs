/*
 * Runs the game's utilities the way their callers do: the XML node tree, the JSON save file, the
 * email check, QuadFunc and the death counter in PlayerPrefs, the Timer, the Android screen
 * reader, the screenshot key, MApplication's resize with the scrolling background, a set of scene
 * scripts, and the exit dialog, music and shop close button. Scene objects are built through
 * StandIn, and time moves only through its Step, Frames and Wait calls. Each assertion therefore
 * reads the state after a known number of frames or seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The utilities, each run through the calls its users make.
	public class UtilityTests : StandInTest
	{
		/// <summary>
		/// Creates a named object carrying one component of type T. SetParent with false keeps the
		/// local transform, so a child made under a parent starts at the parent's origin.
		/// </summary>
		static T Make<T>(string name, Transform parent = null) where T : Component
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			return go.AddComponent<T>();
		}

		[Fact]
		public void XmlPathsStepIntoListsByIndex()
		{
			// Push returns the list's new length: 1 for the first push here, and 2 for the second
			// push onto items.
			var ammo = new XMLNodeList();
			Assert.Equal(1, ammo.Push(new XMLNode { ["count"] = "12" }));
			var items = new XMLNodeList();
			items.Push(new XMLNode { ["name"] = "knife" });
			Assert.Equal(2, items.Push(new XMLNode { ["name"] = "pistol", ["ammo"] = ammo }));
			var root = new XMLNode { ["items"] = items, ["plain"] = new ArrayList() };

			// Paths split at '>'. A number after a list selects that element, so items>1 is the
			// pistol node, which was pushed second.
			Assert.Equal("pistol", root.GetValue("items>1>name"));
			Assert.Equal("12", root.GetValue("items>1>ammo>0>count"));
			Assert.Same(items, root.GetNodeList("items"));
			Assert.Equal("knife", root.GetNode("items>0")["name"]);
			Assert.Null(root.GetValue("items>0>missing"));
			// The first value that is not a list ends the walk; the rest of the path is ignored.
			Assert.Equal("knife", root.GetValue("items>0>name>extra"));
			// A segment that is not a number where a list is met throws FormatException. An index
			// past the two items throws ArgumentOutOfRangeException. A plain ArrayList cannot be
			// walked as a node list and throws InvalidCastException.
			Assert.Throws<FormatException>(() => root.GetValue("items>name"));
			Assert.Throws<ArgumentOutOfRangeException>(() => root.GetValue("items>2>name"));
			Assert.Throws<InvalidCastException>(() => root.GetValue("plain>0"));

			// Pop takes from the end, so pistol, pushed last, comes off first; a pop on the
			// emptied list throws.
			Assert.Equal("pistol", items.Pop()["name"]);
			items.Pop();
			Assert.Throws<ArgumentOutOfRangeException>(() => items.Pop());
		}

		[Fact]
		public void JsonSerialiserSavesToResourcesAndLoadsBack()
		{
			// The save lands as the given name plus .json in Resources under Application.dataPath.
			// The finally block deletes it, so a failed run leaves no file behind for the next
			// one.
			var file = Path.Combine(Application.dataPath, "Resources", "utility_test_save.json");
			try
			{
				new JSONSerialiser("utility_test_save").Save(new Dictionary<string, object> { ["gold"] = 150, ["name"] = "Player" });
				Assert.True(File.Exists(file));
				var loaded = new JSONSerialiser("utility_test_save").Load<Dictionary<string, object>>();
				// A whole number comes back as a long, 150L, not as the int that was saved.
				Assert.Equal(150L, loaded["gold"]);
				Assert.Equal("Player", loaded["name"]);
				// A name with no file loads as an empty dictionary rather than throwing.
				Assert.Empty(new JSONSerialiser("no_such_save").Load<Dictionary<string, object>>());
			}
			finally { File.Delete(file); }
		}

		/// <summary>
		/// Accepted: a quoted local part, a bracketed IP literal and a non-ASCII domain. Rejected:
		/// the empty string and a domain with two dots in a row.
		/// </summary>
		[Theory]
		[InlineData("\"quoted name\"@example.com", true)]
		[InlineData("user@[127.0.0.1]", true)]
		[InlineData("user@пример.рф", true)]
		[InlineData("", false)]
		[InlineData("user@a..com", false)]
		public void EmailForms(string email, bool valid)
		{
			Assert.Equal(valid, new RegexUtilities().IsValidEmail(email));
		}

		[Fact]
		public void QuadFuncAndDeathCount()
		{
			Assert.Equal(22, MathUtils.QuadFunc(2, 3, 1, 1, 2, 2));
			Assert.Equal(26.5f, MathUtils.QuadFunc(2.5f, 3f, 1f, 1f, 2f, 2), 4);
			// The int form truncates: 1/(1+1) is 0.5 as float, 0 as int.
			Assert.Equal(0, MathUtils.QuadFunc(1, 0, 0, 1, 1, -1));
			Assert.Equal(0.5f, MathUtils.QuadFunc(1f, 0f, 0f, 1f, 1f, -1), 4);

			// The death count lives in PlayerPrefs under count_dead_for_game. It reads 0 after the
			// reset, and each AddDead adds one to the stored value.
			Assert.Equal(0, DeadController.GetCountDead());
			DeadController.AddDead();
			DeadController.AddDead();
			Assert.Equal(2, PlayerPrefs.GetInt("count_dead_for_game"));
			DeadController.SetCountDead(0);
			Assert.Equal(0, DeadController.GetCountDead());
		}

		[Fact]
		public void TimerTicksPausesAndStops()
		{
			// The handler counts each tick the component fires.
			var timer = Make<Timer>("Timer");
			int ticks = 0;
			timer.timerHendler = t => ticks++;
			// With 3 and 100, one tick has come by 0.15 s and another by 0.25 s. Ticks are
			// therefore 0.1 s apart, and three run at most.
			timer.newTimer(3, 100);
			timer.start();
			StandIn.Wait(0.15f);
			Assert.Equal(1, ticks);
			StandIn.Wait(0.1f);
			Assert.Equal(2, ticks);
			timer.pause();              // the tick under way is dropped and the chain ends
			StandIn.Wait(0.3f);
			Assert.Equal(2, ticks);
			timer.start();              // the dropped tick is run again
			StandIn.Wait(0.5f);
			Assert.Equal(3, ticks);
			timer.start();              // all ticks spent
			StandIn.Wait(0.3f);
			Assert.Equal(3, ticks);

			// newTimer sets a fresh count. A stop right after start lets no tick through, and the
			// next start runs both ticks: 3 + 2 = 5.
			timer.newTimer(2, 100);
			timer.start();
			timer.stop();
			StandIn.Wait(0.3f);
			Assert.Equal(3, ticks);
			timer.start();              // after stop the count starts over
			StandIn.Wait(0.5f);
			Assert.Equal(5, ticks);
		}

		/// AndroidScreenInfo reads the device once, in its static constructor: a fresh copy of the game's
		/// code (as a new start of the app on that device) reads the device set now.
		static Func<string, object> StartOnDevice()
		{
			// A collectible load context reads the game assembly afresh, so AndroidScreenInfo's
			// static constructor runs again. Reflection then reads that copy's static properties
			// by name.
			var asm = new AssemblyLoadContext("device", true).LoadFromAssemblyPath(typeof(AndroidScreenInfo).Assembly.Location);
			return name => asm.GetType("AndroidScreenInfo").GetProperty(name).GetValue(null);
		}

		[Fact]
		public void AndroidScreenInfoTellsATabletFromThePhone()
		{
			// The phone's diagonal is √(1080² + 1920²) / 420 ≈ 2202.9 / 420 ≈ 5.25 inches.
			var phone = StartOnDevice();
			Assert.False((bool)phone("isTablet"));
			Assert.InRange((float)phone("size"), 5.2f, 5.3f);     // 1080x1920 at 420 dpi
			StandIn.SetAndroidDisplay(1600, 2560, 320, 2f);
			var tablet = StartOnDevice();
			// The tablet's diagonal is √(5² + 8²) = √89 ≈ 9.43 inches, over the 5.3 of the phone.
			Assert.True((bool)tablet("isTablet"));
			Assert.Equal(9.43f, (float)tablet("size"), 2);       // 5 by 8 inches
			Assert.Equal(2f, tablet("Density"));
		}

		[Fact]
		public void KTakesNumberedScreenshots()
		{
			// Only K saves a screenshot, numbered from 0, so K, J, K gives two files.
			StandIn.Build(() => Make<TakeScreenshot>("Shooter"));
			StandIn.PressKey(KeyCode.K);
			StandIn.PressKey(KeyCode.J);
			StandIn.PressKey(KeyCode.K);
			Assert.Equal(new[] { "Screenshot_0.png", "Screenshot_1.png" }, StandIn.Screenshots);
		}

		[Fact]
		public void ResizeTakesTheBannerStripAndScrollingTilesTheView()
		{
			// MApplication.instance is shared between tests, so hasBanner is saved here and
			// restored in finally.
			var app = MApplication.instance;
			bool hadBanner = app.hasBanner;
			try
			{
				// resize maps the screen's view area into world units through the orthographic
				// camera tagged MainCamera.
				var cam = Make<Camera>("BackCamera");
				cam.tag = "MainCamera";
				cam.orthographic = true;

				app.hasBanner = true;
				app.resize();
				Assert.Equal(new Rect(0, 75, 1280, 645), app.viewArea);   // 50 dp banner at 720 px high
				Assert.Equal(1f, app.scaleFactor, 4);
				// The strip's 75 of 720 px is 7.2 × 75 / 720 = 0.75 world units, so the bottom
				// rises from −3.6 to −2.85.
				Assert.Equal(-2.85f, app.worldViewArea.y, 3);
				StandIn.SetScreen(1080, 1920);
				app.resize();
				// On a 1080x1920 portrait screen the strip takes 200 px and leaves 1720. appWidth
				// is 1080 / 1.5 = 720.
				Assert.Equal(new Rect(0, 200, 1080, 1720), app.viewArea);
				Assert.Equal(720f, app.appWidth);
				Assert.Equal(1.5f, app.scaleFactor, 4);               // the larger of 1.5 and 1.34

				StandIn.SetScreen(1280, 720);
				app.hasBanner = false;
				app.resize();
				// Without the strip, the world area is centred on the camera at the origin and
				// measures 12.8 by 7.2 units.
				Assert.Equal(new Rect(-6.4f, -3.6f, 12.8f, 7.2f), app.worldViewArea);

				var tiles = new Transform[3];
				ScrollingScript scroll = null;
				StandIn.Build(() =>
				{
					var player = Make<Rigidbody2D>("Player");
					player.tag = "Player";
					player.velocity = new Vector2(10, 0);
					scroll = Make<ScrollingScript>("Background");
					scroll.isLooping = true;
					scroll.direction = new Vector2(-1, 0);
					// Sprite.Create uses 100 pixels per unit by default, so each tile is 6.4 by
					// 3.6 units. Scale 2 makes it 12.8 by 7.2, the whole view.
					var sprite = Sprite.Create(new Texture2D(640, 360), new Rect(0, 0, 640, 360), new Vector2(0.5f, 0.5f));
					// These x values order the tiles by position as Tile1 at 0, Tile2 at 1 and
					// Tile0 at 2.
					float[] xs = { 2, 0, 1 };
					for (int i = 0; i < 3; i++)
					{
						var tile = Make<MSprite>("Tile" + i, scroll.transform);
						tile.GetComponent<SpriteRenderer>().sprite = sprite;
						tile.transform.position = new Vector3(xs[i], 1, 0);
						tiles[i] = tile.transform;
					}
				});
				StandIn.Step();
				// Left to right: Tile1, Tile2, Tile0, each scaled 2 to cover the view, edge to edge.
				Assert.Equal(2f, tiles[1].localScale.x, 4);
				// Neighbouring tiles are 12.8 apart, one scaled width, and each is set to y 0.
				Assert.Equal(-0.2f, tiles[1].position.x, 3);
				Assert.Equal(12.6f, tiles[2].position.x, 3);
				Assert.Equal(25.4f, tiles[0].position.x, 3);
				Assert.Equal(0f, tiles[0].position.y, 3);
				// Over 69 frames Tile2 moves from 12.6 to −1.2, which is 13.8 units.
				StandIn.Frames(69);
				// Tile1 left the view and went after Tile0.
				Assert.Equal(-1.2f, tiles[2].position.x, 3);
				Assert.Equal(tiles[0].position.x + 12.8f, tiles[1].position.x, 3);
			}
			finally { app.hasBanner = hadBanner; }
		}

		[Fact]
		public void SceneScriptsSetUpTheirObjects()
		{
			Light light = null;
			LightFlicker flicker = null;
			SmoothFollow follow = null;
			MeshFilter meshFilter = null;
			RectTransform panel = null;
			Transform hand = null, item = null;
			StandIn.Build(() =>
			{
				light = Make<Light>("Lamp");
				light.intensity = 2f;
				flicker = light.gameObject.AddComponent<LightFlicker>();
				hand = new GameObject("Hand").transform;
				hand.position = new Vector3(1, 2, 3);
				follow = Make<SmoothFollow>("Camera");
				follow.target = hand;
				meshFilter = Make<MeshFilter>("Mesh");
				meshFilter.transform.position = new Vector3(5, 5, 5);
				meshFilter.gameObject.AddComponent<MyTestMesh>();
				panel = Make<RectTransform>("Hint");
				panel.anchoredPosition = new Vector2(30, 40);
				panel.gameObject.AddComponent<ResetPosition>();
				var inHand = Make<ItemInHand>("Knife");
				inHand.parentTransform = hand;
				inHand.transform.localRotation = Quaternion.Euler(0, 90, 0);
				item = inHand.transform;
			});
			// Over 20 frames the lamp stays between 1.5 and its starting 2 and takes more than
			// five distinct values. With flicker off, it holds still.
			var seen = new HashSet<float>();
			for (int i = 0; i < 20; i++)
			{
				StandIn.Step();
				Assert.InRange(light.intensity, 1.5f, 2f);
				seen.Add(light.intensity);
			}
			Assert.True(seen.Count > 5);
			flicker.flicker = false;
			float still = light.intensity;
			StandIn.Frames(3);
			Assert.Equal(still, light.intensity);

			// The camera sits at the target plus (0, 5, 10), so (1, 2, 3) becomes (1, 7, 13). Its
			// forward is the normalized (0, −5, −10), which points at the target.
			Assert.Equal(new Vector3(1, 7, 13), follow.transform.position);
			Assert.True(Vector3.Distance(new Vector3(0, -5, -10).normalized, follow.transform.forward) < 1e-4f);
			follow.height = 20;                 // the offset was fixed at Start
			hand.position = Vector3.zero;
			StandIn.Step();
			Assert.Equal(new Vector3(0, 5, 10), follow.transform.position);

			// MyTestMesh builds one triangle from three vertices and moves its object back to the
			// origin.
			Assert.Equal(new[] { new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(-2, -1, 0) }, meshFilter.mesh.vertices);
			Assert.Equal(new[] { 0, 1, 2 }, meshFilter.mesh.triangles);
			Assert.Equal(Vector3.zero, meshFilter.transform.position);
			// ResetPosition zeroes the panel's anchored position. ItemInHand parents the item to
			// the hand, places it at the hand and keeps its local rotation.
			Assert.Equal(Vector2.zero, panel.anchoredPosition);
			Assert.Same(hand, item.parent);
			Assert.Equal(Vector3.zero, item.position);          // at the hand, which has moved to 0
			Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), item.localRotation) < 0.01f);
		}

		[Fact]
		public void ExitDialogMusicAndShopCloseButton()
		{
			MExit exit = null;
			MButton yes = null, no = null;
			MLabel label = null;
			MSprite back = null;
			AudioSource theme = null, battle = null;
			Button close = null;
			GameObject shop = null;
			StandIn.Build(() =>
			{
				exit = Make<MExit>("ExitDialog");
				exit.accessBtn = yes = Make<MButton>("Yes", exit.transform);
				exit.cancelBtn = no = Make<MButton>("No", exit.transform);
				exit.text = label = Make<MLabel>("Text", exit.transform);
				back = Make<MSprite>("Back", exit.transform);
				exit.back = back.gameObject;
				theme = Make<AudioSource>("Theme");
				theme.gameObject.AddComponent<MMusic>();
				battle = Make<AudioSource>("Battle");
				battle.gameObject.AddComponent<MMusic>();
				shop = new GameObject("Magaz");
				close = Make<Button>("Close", shop.transform);
				close.onClick.AddListener(close.gameObject.AddComponent<CloseMagazeBtn>().ClickBtn);
				close.GetComponent<CloseMagazeBtn>().magaz = shop.transform;
			});
			StandIn.Step();
			// After Start the prompt text is set and the back sprite is half transparent. No only
			// hides the dialog, while Yes asks StandIn to quit.
			Assert.Equal("Are you sure?", label.text);
			Assert.Equal(0.5f, back.alpha);
			StandIn.Click(no.gameObject);
			Assert.False(exit.gameObject.activeSelf);
			Assert.False(StandIn.QuitRequested);
			exit.gameObject.SetActive(true);
			StandIn.Click(yes.gameObject);
			Assert.True(StandIn.QuitRequested);

			try
			{
				// The static volume reaches each MMusic's AudioSource at once. The finally block
				// puts it back to 1 for the tests that follow.
				MMusic.volume = 0.4f;
				Assert.Equal(0.4f, theme.volume);
				Assert.Equal(0.4f, battle.volume);
				((MMusic)MMusic.musics["Theme"]).Play();
				((MMusic)MMusic.musics["Battle"]).Play();
				// Music is looked up by its object's name, Theme or Battle. Stop halts that one
				// alone, and StopAll halts the rest.
				MMusic.Stop("Theme");
				Assert.False(theme.isPlaying);
				Assert.True(battle.isPlaying);
				MMusic.StopAll();
				Assert.False(battle.isPlaying);
			}
			finally { MMusic.volume = 1f; }

			// CloseMagazeBtn deactivates the object whose transform is set in magaz, here the
			// shop.
			StandIn.Click(close.gameObject);
			Assert.False(shop.activeSelf);
		}
	}
}
