/*
 * Builds a quest dialog from a prefab loaded via Resources, fills its title, description and gold
 * and XP reward texts, and wires its buttons to caller-supplied callbacks. Show records the
 * opening time in a static field, and Close reports the elapsed seconds to analytics, unregisters
 * the canvas from UIManager and destroys the window. Because that timestamp is static, a second
 * Show before the first window closes overwrites it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GTADialogWindow : MonoBehaviour {

	public Button acceptButton;
	public Button discardButton;
	
	public Text expText;
	public Text goldText;
	public Text titleText;
	public Text descrText;

	public delegate void AcceptHadler();
	public delegate void DiscardHandler();
		
	static int TimeOpenQuestPanel;
	
	public static GTADialogWindow Show(string title, string descr, int goldAward, int xpAward, AcceptHadler OnAccept = null, DiscardHandler OnDiscard = null)
	{
		TimeOpenQuestPanel = (int)Time.unscaledTime;
		
		GTADialogWindow g = Resources.Load<GTADialogWindow>("GTADialogWindow");
		GTADialogWindow d = Instantiate(g);
		
		UIManager.SetToFront(d.GetComponent<Canvas>());
		
		d.transform.localScale = Vector3.one;
		d.transform.SetAsLastSibling();
		// Each button appears only when its callback is supplied, so with OnDiscard null the
		// window offers only accept, and either click runs the callback before Close.
		d.discardButton.gameObject.SetActive(OnDiscard!=null);
		d.acceptButton.gameObject.SetActive(OnAccept!=null);
		
		d.acceptButton.onClick.AddListener(()=>
		                                   {
			if(OnAccept!=null)
				OnAccept();
			d.Close();
		}
		                                   );
		
		d.discardButton.onClick.AddListener(()=>
		                                    {
			if(OnDiscard!=null)
				OnDiscard();
			d.Close();
		}
		                                    );
		
		d.descrText.text = descr;
		d.titleText.text = title;
		d.goldText.text = goldAward.ToString();
		d.expText.text = xpAward.ToString();
		return d;
	}
		
	
	void Close()
	{
		MediatorUnityAnalytics.TimeOpeningQuestPanel((int)Time.unscaledTime - TimeOpenQuestPanel);
		UIManager.Remove(GetComponent<Canvas>());
		Destroy(gameObject);
	}
	
}
