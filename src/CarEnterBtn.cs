using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The enter-car button: its click puts the player into the car in reach (the player object
/// inactive, the car's controller on), or out beside the driven car.
/// </summary>
public class CarEnterBtn : MonoBehaviour
{
	[Serializable]
	public class CarEvent : UnityEvent<CharLife, CarLife> { }

	public static CarEnterBtn inst;

	public CarEvent OnGetInTheCar = new CarEvent();
	public CarEvent OnGetOutTheCar = new CarEvent();

	Transform target;
	Transform drivenCar;

	void Awake()
	{
		inst = this;
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	public void SetTarget(Transform car)
	{
		target = car;
	}

	public Transform GetTargetCar()
	{
		return drivenCar;
	}

	void OnClick()
	{
		CharLife player = CharParameters.inst.GetComponent<CharLife>();
		if (drivenCar)
		{
			CarLife car = drivenCar.GetComponent<CarLife>();
			player.transform.position = drivenCar.position - drivenCar.right * 2f;
			player.gameObject.SetActive(true);
			drivenCar = null;
			OnGetOutTheCar.Invoke(player, car);
		}
		else if (target)
		{
			drivenCar = target;
			player.gameObject.SetActive(false);
			StayCar stay = drivenCar.GetComponentInChildren<StayCar>();
			if (stay)
				stay.enabled = false;
			RCC_CarControllerV3 controller = drivenCar.GetComponentInChildren<RCC_CarControllerV3>();
			if (controller)
				controller.enabled = true;
			OnGetInTheCar.Invoke(player, drivenCar.GetComponent<CarLife>());
		}
	}
}
