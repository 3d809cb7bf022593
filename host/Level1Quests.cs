// Level1's quest part: GTAQuestSystem's story quests and random quests (src/Resources/Quests; the fire quest, which nothing
// completes, only among the random ones) and the cinema that the cinema quest sends the player to.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static readonly string[] questNames = { "KillEnemies", "Taxi", "Cinema", "Weapon", "Target", "Fire" };
		static BaseQuest[] LoadQuests(int count) { return System.Array.ConvertAll(questNames, n => Resources.Load<BaseQuest>("Quests/" + n)).Take(count).ToArray(); }

		static partial void BuildLevel1Quests()
		{
			var system = StandIn.Find("GTAQuestSystem").GetComponent<GTAQuestSystem>();
			system.quests = LoadQuests(5);
			system.randomQuests = LoadQuests(questNames.Length);

			var cinema = Kit.Make("Cinema");
			cinema.transform.position = new Vector3(30, 0, 0);
			var box = cinema.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(4, 4, 4);
			cinema.AddComponent<CityObjectMessageTrigger>().OnShowCinima = new UnityEvent();

			var view = Kit.Canvas("QuestView").gameObject.AddComponent<QuestView>();
			view.line = Kit.Text("QuestWorld", view.transform);
		}
	}

	/// What the renderer would show of the quests' things in the 3-D world, in one Text, so that `screen` prints it.
	public class QuestView : MonoBehaviour
	{
		public Text line;

		static string At(Component c) { return c.name.Replace("(Clone)", "") + " (" + c.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + c.transform.position.z.ToString("0.#", CultureInfo.InvariantCulture) + ")"; }
		static string Life(Component c) { var d = c.GetComponent<DestroyableObject>(); return At(c) + " health " + d.CurrentHealth; }

		void LateUpdate()
		{
			var things = FindObjectsOfType<TaxiJob>().SelectMany(j => j.positions).SelectMany(p => new[] { p.startPosition, p.endPosition }).Where(m => m.activeInHierarchy).Select(m => At(m.transform))
				.Concat(FindObjectsOfType<IsQuestCompleteThenDestroyGO>().Select(Life))
				.Concat(FindObjectsOfType<AIChar>().Where(a => a.name.StartsWith("Bandit")).Select(Life))
				.Concat(FindObjectsOfType<IsDieThenQuestComplete>().Where(d => !d.GetComponent<IsQuestCompleteThenDestroyGO>()).Select(Life))
				.Concat(FindObjectsOfType<FireStartPoint>().Select(At))
				.Concat(FindObjectsOfType<FlameObject>().Select(f => At(f) + " resistance " + f.FireResistance)).ToArray();
			line.text = "Quest world: " + (things.Length > 0 ? string.Join("; ", things) : "nothing");
		}
	}
}
