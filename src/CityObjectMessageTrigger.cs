/*
 * Shows a message panel loaded from Resources when the player enters this trigger, at most once
 * per limitTime seconds, and relays the panel's view event as OnShowCinima. Enabled instances
 * register in a static list so other components can find and subscribe to them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Characters.ThirdPerson;

public class CityObjectMessageTrigger : MonoBehaviour
{

    private const string goNameMessage = "UICinimaMessage";

    public UnityEvent OnShowCinima;

    public static List<CityObjectMessageTrigger> listCinimas = new List<CityObjectMessageTrigger>();
    float lastTime;
    private UICinimaMessage m_UICinimaMessage;

    public float limitTime = 30f;
    public string goName = goNameMessage;
    void OnEnable()
    {
        listCinimas.Add(this);
    }

    void OnDisable()
    {
        listCinimas.Remove(this);
    }


    void OnTriggerEnter(Collider c)
    {
        if (c.transform.root == CharParameters.inst.transform)
        {
            // lastTime == 0 lets the first entry through; e.g. with limitTime 30 and a last show
            // at 100, entering at 120 is ignored and at 131 proceeds.
            if (Time.time - lastTime >= limitTime || lastTime == 0)
            {		
				lastTime = Time.time;
                m_UICinimaMessage = FindObjectOfType<UICinimaMessage> ();
                if (!m_UICinimaMessage) {
				    m_UICinimaMessage = (Instantiate(Resources.Load(goName)) as GameObject).GetComponent<UICinimaMessage>();
				    m_UICinimaMessage.gameObject.SetActive(true);
				    m_UICinimaMessage.OnViewCinima.AddListener(OnShowCinimaFromMessage);
				}
            }
        }
    }


    void OnShowCinimaFromMessage()
    {

        OnShowCinima.Invoke();
    }
}
