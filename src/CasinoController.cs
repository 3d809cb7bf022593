using System;
using UnityEngine;

/// <summary>
/// The casino game: a bet in steps of RateStep gold, won or lost at even odds each round.
/// </summary>
public class CasinoController
{
	private const string PREFAB_NAME = "CasinoUI";
	private const int RateStep = 10;

	private static CasinoController instance;
	public static CasinoController Instance
	{
		get
		{
			if (instance == null)
				instance = new CasinoController();
			return instance;
		}
	}

	public event Action<int> OnChangeRate;
	public event Action OnEnterCasino;
	public event Action OnLeaveCasino;
	public event Action<int, int> OnLostMoney;
	public event Action<int, int> OnWonMoney;
	public event Action StartGame;
	public event Action EndGame;

	private CasinoUI window;
	private int rate;
	private int sessionCount;

	public void Show()
	{
		if (window == null)
			window = UnityEngine.Object.Instantiate(Resources.Load<CasinoUI>(PREFAB_NAME));
		UIManager.SetToFront(window.GetComponent<Canvas>());
		sessionCount = 0;
		if (OnEnterCasino != null) OnEnterCasino();
		SetRate(RateStep);
	}

	public void Close()
	{
		if (window != null)
		{
			UIManager.Remove(window.GetComponent<Canvas>());
			UnityEngine.Object.Destroy(window.gameObject);
		}
		window = null;
		if (OnLeaveCasino != null) OnLeaveCasino();
	}

	public void AddRate()
	{
		SetRate(rate + RateStep);
	}

	public void RemoveRate()
	{
		SetRate(Mathf.Max(rate - RateStep, RateStep));
	}

	/// <summary>
	/// One round: the bet is won or lost at random; sessionCount is the net gain of this visit.
	/// </summary>
	public void PlayButton()
	{
		if (rate <= 0 || rate > AchievementsManager.CurrentGold)
			return;
		if (StartGame != null) StartGame();
		if (UnityEngine.Random.value < 0.5f)
		{
			AchievementsManager.AddGold(rate);
			sessionCount += rate;
			if (OnWonMoney != null) OnWonMoney(rate, sessionCount);
		}
		else
		{
			AchievementsManager.RemoveGold(rate);
			sessionCount -= rate;
			if (OnLostMoney != null) OnLostMoney(rate, sessionCount);
		}
		SetRate(rate);
		if (EndGame != null) EndGame();
	}

	/// <summary>
	/// Keeps the bet within the gold the player has, in whole steps.
	/// </summary>
	private void SetRate(int value)
	{
		rate = Mathf.Min(value, AchievementsManager.CurrentGold / RateStep * RateStep);
		if (OnChangeRate != null) OnChangeRate(rate);
	}
}
