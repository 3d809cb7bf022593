/*
 * Binds the casino panel to CasinoController: handlers subscribe to the controller's events while
 * the panel is enabled and update the rate, gold and last-result texts. StartGame and EndGame
 * toggle a playing flag that makes every button handler return early, so bet changes, closing and
 * repeat plays wait for the round to finish. Gold is read from AchievementsManager on each money
 * change and also written to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;


public class CasinoUI : MonoBehaviour
{
    public Button playButton;
    public Text rateText;
    public Text moneyText;
    public Text wonText;

    private bool isPlaying;

    void OnEnable()
    {
        CasinoController.Instance.OnChangeRate += OnChangeRate;
        CasinoController.Instance.OnEnterCasino += OnEnterCasino;
        CasinoController.Instance.OnLeaveCasino += OnLeaveCasino;
        CasinoController.Instance.OnLostMoney += OnLostMoney;
        CasinoController.Instance.OnWonMoney += OnWonMoney;
        CasinoController.Instance.StartGame += StartGame;
        CasinoController.Instance.EndGame += EndGame;
    }

    void OnDisable()
    {
        CasinoController.Instance.OnChangeRate -= OnChangeRate;
        CasinoController.Instance.OnEnterCasino -= OnEnterCasino;
        CasinoController.Instance.OnLeaveCasino -= OnLeaveCasino;
        CasinoController.Instance.OnLostMoney -= OnLostMoney;
        CasinoController.Instance.OnWonMoney -= OnWonMoney;
        CasinoController.Instance.StartGame -= StartGame;
        CasinoController.Instance.EndGame -= EndGame;
    }

    /// <summary>
    /// Repeats the OnDisable removal; removing a handler that is not subscribed leaves a delegate
    /// unchanged, so the second removal changes nothing.
    /// </summary>
    void OnDestroy()
    {
        CasinoController.Instance.OnChangeRate -= OnChangeRate;
        CasinoController.Instance.OnEnterCasino -= OnEnterCasino;
        CasinoController.Instance.OnLeaveCasino -= OnLeaveCasino;
        CasinoController.Instance.OnLostMoney -= OnLostMoney;
        CasinoController.Instance.OnWonMoney -= OnWonMoney;
        CasinoController.Instance.StartGame -= StartGame;
        CasinoController.Instance.EndGame -= EndGame;
    }

    private void EndGame()
    {
        isPlaying = false;
    }

    private void StartGame()
    {
        isPlaying = true;
    }

    private void OnWonMoney(int count, int sessionCount)
    {
        UpdateMoneyText();
        wonText.text = "" + count;
    }

    private void OnLostMoney(int count, int sessionCount)
    {
        UpdateMoneyText();
        // Wins show the bare amount while losses get a minus sign, e.g. a loss of 50 shows -50.
        wonText.text = "-" + count;
    }

    private void OnLeaveCasino()
    {

    }

    private void OnEnterCasino()
    {
        UpdateMoneyText();
    }

    private void OnChangeRate(int rate)
    {
        rateText.text = "" + rate;
    }

    private void UpdateMoneyText()
    {
        moneyText.text = "" + AchievementsManager.CurrentGold;
        // Saves the current gold under the Money key on every refresh, so each win, loss or casino
        // entry persists the balance.
        PlayerPrefs.SetInt("Money", AchievementsManager.CurrentGold);
    }

    public void PlayButton_OnClick()
    {
        // Ignored while a round runs, between the StartGame and EndGame events.
        if (isPlaying)
            return;

        CasinoController.Instance.PlayButton();

    }

    public void PlusButton_OnClick()
    {
        if (isPlaying)
            return;

        CasinoController.Instance.AddRate();

    }

    public void MinusButton_OnClick()
    {
        if (isPlaying)
            return;

        CasinoController.Instance.RemoveRate();
    }

    public void CloseButton_OnClick()
    {
        if (isPlaying)
            return;

        CasinoController.Instance.Close();
    }
}
