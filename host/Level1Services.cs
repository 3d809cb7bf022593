// The services of the scenes: the ad service the menu's shop pays video items with, and in Level1 the
// casino building's trigger, which offers the casino when the player walks in.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildMenuServices()
		{
			Kit.Make("AdsManager").AddComponent<AdsManager>();
		}

		static partial void BuildLevel1Services()
		{
			var casino = Kit.Make("Casino");
			casino.transform.position = new Vector3(-20, 0, 20);
			var box = casino.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(6, 4, 6);
			casino.AddComponent<CasinoTrigger>();
		}
	}
}
