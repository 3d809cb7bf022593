/*
 * Runs a taxi quest over the pairs in positions. For each pair it spawns a random foot-passenger
 * NPC at the start marker, waits until the player's car is within 1.5 units, hides the passenger,
 * then drops them off once the car is within 2 units of the end marker and moves to the next pair.
 * stageQuest, indexPosition and the cached passenger and car references carry the state between
 * Update, ActiveSubQuest and the CarEnterBtn handlers. The parent BaseQuest is completed with
 * false if the passenger's or the car's health reaches zero, and with true after the last pair.
 */
using UnityEngine;

public class TaxiJob : MonoBehaviour
{
    /// <summary>
    /// NONE has the passenger walk to the start marker, GO_TO_PASSENGER has them wait in place,
    /// TAKE_PASSENGER means they ride in the player's car.
    /// </summary>
    public enum STAGE_QUEST
    {
        NONE,
        GO_TO_PASSENGER,
        TAKE_PASSENGER
    }

    [System.Serializable]
    public class DataPositions
    {
        public GameObject startPosition;
        public GameObject endPosition;
    }

    public DataPositions[] positions;

    private STAGE_QUEST stageQuest;

    private CharLife passenger_charLife;
    private CarLife passenger_Car;

    private Transform tr_playerCar;
    private Transform tr_passenger;
    private AICharacter botAIChar;

    /// <summary>
    /// Starts at -1 so the first NextDataPositions call selects pair 0.
    /// </summary>
    private int indexPosition = -1;

    /// <summary>
    /// Advances to the next pair and hides every marker. Example with 3 pairs: the fourth call
    /// makes the index 3, resets it to 0 and returns false.
    /// </summary>
    private bool NextDataPositions()
    {
        indexPosition++;
        foreach (var item in positions)
        {
            item.startPosition.SetActive(false);
            item.endPosition.SetActive(false);
        }
        if(indexPosition >= positions.Length)
        {
            indexPosition = 0;
            return false;
        }
        return true;
    }

    void OnEnable()
    {
        GTAQuestSystem.OnQuestCompleted += OnQuestComplate;

        CarEnterBtn.inst.OnGetInTheCar.AddListener(OnGetInTheCar);
        CarEnterBtn.inst.OnGetOutTheCar.AddListener(OnGetOutTheCar);

        // Spawns the first passenger here, since Update reads the passenger fields every frame.
        ActiveSubQuest();
    }

    void OnDisable()
    {
        GTAQuestSystem.OnQuestCompleted -= OnQuestComplate;
        
        CarEnterBtn.inst.OnGetInTheCar.RemoveListener(OnGetInTheCar);
        CarEnterBtn.inst.OnGetOutTheCar.RemoveListener(OnGetOutTheCar);
    }

    void Update()
    {
        // Checked first in every stage, so a dead passenger fails the quest at any point.
        if(passenger_charLife.CurrentHealth <= 0)
        {
            GetComponentInParent<BaseQuest>().Completed(false);
            return; 
        }
        if (stageQuest == STAGE_QUEST.NONE)
        {
            // Sends the passenger toward the start marker while no car has been entered.
            botAIChar.Follow(positions[indexPosition].startPosition.transform.position);

            if (!positions[indexPosition].startPosition.activeSelf)
            {
                positions[indexPosition].startPosition.SetActive(true);
            }

            if (positions[indexPosition].endPosition.activeSelf)
            {
                positions[indexPosition].endPosition.SetActive(false);
            }

            if (tr_playerCar)
            {
                if (Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= 1.5f)
                {
                    tr_passenger.gameObject.SetActive(false);
                    stageQuest = STAGE_QUEST.TAKE_PASSENGER;
                }
            }
        }

        if (stageQuest == STAGE_QUEST.GO_TO_PASSENGER)
        {
            // Following its own position keeps the passenger standing still while the player
            // drives over.
            botAIChar.Follow(botAIChar.transform.position);

            if (!positions[indexPosition].startPosition.activeSelf)
            {
                positions[indexPosition].startPosition.SetActive(true);
            }

            if (positions[indexPosition].endPosition.activeSelf)
            {
                positions[indexPosition].endPosition.SetActive(false);
            }

            if (tr_playerCar)
            {
                if (Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= 1.5f)
                {
                    tr_passenger.gameObject.SetActive(false);
                    stageQuest = STAGE_QUEST.TAKE_PASSENGER;
                }
            }
        }

        // From here on the end marker is the target; tr_playerCar is set in this stage because
        // only a nearby car leads here and getting out leaves it first.
        if (stageQuest == STAGE_QUEST.TAKE_PASSENGER)
        {
            if (positions[indexPosition].startPosition.activeSelf)
            {
                positions[indexPosition].startPosition.SetActive(false);
            }

            if (!positions[indexPosition].endPosition.activeSelf)
            {
                positions[indexPosition].endPosition.SetActive(true);
            }

            if(passenger_Car.CurrentHealth <= 0)
            {
                GetComponentInParent<BaseQuest>().Completed(false);
                return;
            }

            if (Vector3.Distance(positions[indexPosition].endPosition.transform.position, tr_playerCar.position) <= 2f)
            {
                GetOutPassenger();
                // Delivered passengers are removed after 10 seconds; one put out mid-ride stays
                // to be picked up again.
                Destroy(tr_passenger.gameObject, 10f);
                var io = tr_passenger.GetComponent<IndicateObjOnMap>();
                if (io)
                {
                    io.enabled = false;
                    DestroyImmediate(io);
                }
                // Starts the next pair, or completes the quest when none are left; the stage
                // returns to NONE even if the player stays in the car.
                ActiveSubQuest();
            }
        }
    }

    private void ActiveSubQuest()
    {
        stageQuest = STAGE_QUEST.NONE;

        if (!NextDataPositions())
        {
            GetComponentInParent<BaseQuest>().Completed(true);
            return;
        }

        var go = SpawnHuman(positions[indexPosition].startPosition.transform.position);
        go.AddComponent<IndicateObjOnMap>();
        passenger_charLife = go.GetComponent<CharLife>();
        tr_passenger = go.transform;
        botAIChar = go.GetComponent<AICharacter>();
        
        // Picks up a car the player already has, so pickup works without a get-in event.
        tr_playerCar = CarEnterBtn.inst.GetTargetCar();
        if (tr_playerCar)
        {
            passenger_Car = tr_playerCar.GetComponent<CarLife>();
        }
    }

    private void GetOutPassenger()
    {
        Vector3 pos = tr_playerCar.position;
        // Random.Range(0, 100) yields 0 to 99, so 51 of 100 values place the passenger on the left
        // (-1) and 49 on the right.
        float mul = (UnityEngine.Random.Range(0, 100) <= 50) ? -1f : 1f;
        // GetPoint with 1.5 or -1.5 puts the passenger 1.5 units along or against the car's right
        // direction.
        tr_passenger.position = new Ray(pos, tr_playerCar.right).GetPoint(1.5f * mul);
        tr_passenger.gameObject.SetActive(true);
        
    }

    void OnGetInTheCar(CharLife charLife, CarLife carLife)
    {
        // Only a character with ThirdPersonUserControl counts as the player; other characters
        // entering cars are ignored.
        bool isPlayer = (charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null);
        if (isPlayer)
        {
            passenger_Car = carLife;
            tr_playerCar = carLife.transform;
            stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
        }
    }

    void OnGetOutTheCar(CharLife charLife, CarLife carLife)
    {
        bool isPlayer = (charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null);
        if (isPlayer)
        {
            // A passenger still on board is set down beside the car and must be picked up again.
            if (stageQuest == STAGE_QUEST.TAKE_PASSENGER)
            {
                GetOutPassenger();
                stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
            }
            passenger_Car = null;
            tr_playerCar = null;
        }
    }

    GameObject SpawnHuman(Vector3 position)
    {
        var prefab = NpcAsset.Instance.GetRandomNpc(NpcTypes.NpcType.footPassangers).gameObject;
        var go = GameObject.Instantiate(prefab);
        go.transform.position = position;
        // Adds IsQuestCompleteThenDestroyGO to each spawned passenger.
        go.AddComponent<IsQuestCompleteThenDestroyGO>();
        return go;
    }

    void OnQuestComplate(bool state)
    {
        if (state)
        {
        }
    }
}
