/*
 * Spawns the enemies listed in the inspector near this object and sets them to attack once the
 * player comes within 20 units. Once per interval it reports how many remain to the parent
 * BaseQuest, and when ifKillAllFinish is set it completes the quest successfully as soon as none
 * remain. Spawned enemies still present are destroyed 30 seconds after this component is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillEnemiesJob : MonoBehaviour
{
	public List<EnemyItem> enemies;
	Transform[] enems;
	Transform player;
	BaseQuest bq;
	bool init;
	public bool ifKillAllFinish = true;
	float intrv = 1f;
	float tStamp;
	
	void Start()
	{
		bq = GetComponentInParent<BaseQuest>();
		player = CharParameters.inst.transform;
		SpawnBots();
	}
	
	void SpawnBots()
	{
		int count = 0;
		foreach(EnemyItem ei in enemies)
			count+=ei.count;
		// The array is sized to the sum of all counts, and j advances by each item's count so each
		// item fills its own consecutive slice; counts 2 and 3 give slots 0–1 and 2–4.
		enems = new Transform[count];
		int j = 0;
		foreach(EnemyItem ei in enemies)
		{
			int cnt = ei.count;
			if(ei.isRandom)
			{
				for(int i = j; i < j+cnt; i++)
				{
					enems[i] = Instantiate(NpcAsset.Instance.GetRandomNpc(ei.npcType), transform.position + Vector3.forward*Random.Range(-5f, 5f)+ Vector3.right*Random.Range(-5f, 5f), new Quaternion());
					enems[i].GetComponent<AIChar>().SetTarget(transform.position + Vector3.forward*Random.Range(-5f, 5f)+ Vector3.right*Random.Range(-5f, 5f));
				}
				j+=cnt;
			}
			else
			{
				for(int i = j; i < j+cnt; i++)
				{
					enems[i] = Instantiate(NpcAsset.Instance.GetExactNpc(ei.keyName), transform.position + Vector3.forward*Random.Range(-5f, 5f)+ Vector3.right*Random.Range(-5f, 5f), new Quaternion());
					enems[i].GetComponent<AIChar>().SetTarget(transform.position + Vector3.forward*Random.Range(-5f, 5f)+ Vector3.right*Random.Range(-5f, 5f));
				}
				j+=cnt;
			}
		}
	}
	
	void Update()
	{
		// Throttles the work below to once per intrv seconds of scaled time.
		if(Time.time < tStamp + intrv)
			return;
		
		tStamp = Time.time;
		
		if(!init && Vector3.Distance(player.position, transform.position)<20f)
		{
			MediatorUnityAnalytics.ActiveBotQuestKillMan();
			for(int i = 0; i < enems.Length; i++)
				if(enems[i] && enems[i].GetComponent<AIChar>())
					enems[i].GetComponent<AIChar>().SetAttakedTarged(player);
			
			init = true;
		}
		// An enemy counts as remaining only while its Transform still exists and still carries an
		// AIChar.
		bq.enames = enems.Length;
		for(int i = 0; i < enems.Length; i++)
			if(enems[i] == null)
			{
				bq.enames--;
				continue;
			}
			else if(enems[i].GetComponent<AIChar>()==null)
			{
				bq.enames--;
				continue;
			}

		if(!ifKillAllFinish)
			return;

		if(bq.enames <= 0)
		{
			bq.Completed(true);
		}
		
	}
	
	void OnDestroy()
	{
		for(int i = 0; i < enems.Length; i++)
			if(enems[i]!=null)
				Destroy(enems[i].gameObject, 30f);
	}
	
}
