// The scenes Unity would load, built as their objects stand in the editor: each builder creates what the
// scene holds, with the fields its scripts read and its buttons wired to the handlers the scene wires.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Register()
		{
			StandIn.RegisterScene("Menu", Menu);
			StandIn.RegisterScene("Level1", Level1);
			StandIn.RegisterScene("SOLDEDEX", Soldedex);
		}

		static partial void BuildMenu();
		static partial void BuildMenuServices();
		static partial void BuildLevel1();
		static partial void BuildLevel1Quests();
		static partial void BuildLevel1Services();
		static partial void BuildLevel1World();
		static partial void BuildSoldedex();

		public static void Menu() { BuildMenu(); BuildMenuServices(); }
		public static void Level1() { BuildLevel1(); BuildLevel1Quests(); BuildLevel1Services(); BuildLevel1World(); }
		public static void Soldedex() { BuildSoldedex(); }
	}
}
