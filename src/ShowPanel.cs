using UnityEngine;

public class ShowPanel : MonoBehaviour
{
    public GameObject showPanel;                            // панель, которая открывается при нажатии на кнопку
    public GameObject hidePanel;                            // панель, которая закрывается при нажатии на кнопку
    public float timeScaleTarget = 1f;

    // Use this for initialization
    void Start()
    {
        // подписываемся на нажатие кнопки
        gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Click);
    }

    void Click()
    {
        if (BacklightCharacterPanel.Instance)
        {
            BacklightCharacterPanel.Instance.StopLevelUp();
        }

        // Either panel may be left empty; it is then skipped and nothing is logged for it.
        if (showPanel)
        {
            MediatorUnityAnalytics.ClickButton("open_char_panel");
            showPanel.SetActive(true);
        }

        if (hidePanel)
        {
            MediatorUnityAnalytics.ClickButton("close_char_panel");
            hidePanel.SetActive(false);
        }

        // Applied on every click, even with no panels; the default 1 is normal speed.
        Time.timeScale = timeScaleTarget;
    }
}
