/*
 * Runs the VK screen as a single Canvas window, taken from the scene or created from a Resources
 * prefab by ShowStatic and CloseStatic. Show brings the canvas to the front and pauses the app. It
 * then shows the main window if the VkIntegrationController on the same object reports a login,
 * and the logout window if not. A login through the button, or one seen by Update, turns the main
 * window on. Close hides both windows, removes the canvas from UIManager and destroys the object.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.playGenesis.VkUnityPlugin.MiniJSON;

public class VkIntegrationUI : MonoBehaviour
{

    const string PATH_TO_PREFAB = "VkIntegration";
    const string PREFAB_NAME = "VkIntegrationUI";
    const string PREFAB_NAME_LOGOUT = "VkIntegrationUI_logout";

    #region Public Members

    public RectTransform mainWindow;
    public RectTransform logoutWindow;
    public Text debugLog;

    #endregion

    #region Private Members

    /// <summary>
    /// Set only by Init. After Close destroys the object, Unity's null check on it returns true, so
    /// the next ShowStatic or CloseStatic calls Init again.
    /// </summary>
    static VkIntegrationUI instance;

    public AudioClip success;
    public AudioClip error;

    public VkIntegrationUIState state = VkIntegrationUIState.NOVIS;

    Canvas canvas;
    VkIntegrationController VKController;

    #endregion

    #region Enums

    public enum VkIntegrationUIState
    {
        NOVIS,
        MAIN
    }

    #endregion

    #region Singletone

    public static VkIntegrationUI Instance
    {
        get { return instance; }
    }

    #endregion


    #region Public Mehtods

    public static void ShowStatic()
    {
        if (Instance == null)
            Init();

        Instance.Show();

    }

    public static void CloseStatic()
    {
        if (Instance == null)
            Init();

        Instance.Close();
    }

    #endregion

    #region Private Methods

    static void Init()
    {

        // An instance already in the scene is used instead of loading the prefab, so no second
        // copy is made.
        VkIntegrationUI result = FindObjectOfType<VkIntegrationUI>();

        if (result != null)
        {

            instance = result;

            return;
        }

        // Loads the prefab from the VkIntegration folder under Resources and instantiates a copy
        // of it.
        result = Resources.Load<VkIntegrationUI>(Path.Combine(PATH_TO_PREFAB, PREFAB_NAME));

        instance = Instantiate(result);

    }

    void Awake()
    {
        // Must be set before Show, which passes the canvas to UIManager.
        canvas = GetComponent<Canvas>();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Show()
    {

        UIManager.SetToFront(canvas);

        // ChangeState turns mainWindow on before the login check below picks which window to show.
        ChangeState(VkIntegrationUIState.MAIN);

        AppInfo.Instance.Pause = true;

        VKController = gameObject.GetComponent<VkIntegrationController>();
        if (VKController != null)
        {

            if (VKController.IsUserLoggedIn())
            {
                ShowMainWindow();
            }
            else
            {
                ShowLogoutWindow();
            }


        }


    }

    public void Login_OnbuttonClick()
    {

        VkIntegrationController c = gameObject.GetComponent<VkIntegrationController>();
        if (c != null)
        {
            // The delegate runs on vkapi.LoggedIn and shows the main window only if the login
            // succeeded.
            c.Login(delegate
            {
                if (c.IsUserLoggedIn())
                {
                    ShowMainWindow();
                }
            });
        }
    }

    public void Close()
    {

        mainWindow.gameObject.SetActive(false);
        logoutWindow.gameObject.SetActive(false);

        UIManager.Remove(canvas);

        ChangeState(VkIntegrationUIState.NOVIS);

        Destroy(gameObject);

    }



    public void ShowLogoutWindow()
    {

        mainWindow.gameObject.SetActive(false);
        logoutWindow.gameObject.SetActive(true);
    }

    public void LogoutAndShowLoginWindow()
    {

        VkIntegrationController c = gameObject.GetComponent<VkIntegrationController>();
        if (c != null)
        {

            c.LogOut();
            ShowLogoutWindow();
        }

    }

    public void ShowMainWindow()
    {

        VkIntegrationController c = gameObject.GetComponent<VkIntegrationController>();
        if (c != null)
        {

            // Starts the three VK requests every time the main window is shown.
            c.startWorkingWithVk();

        }

        mainWindow.gameObject.SetActive(true);

        logoutWindow.gameObject.SetActive(false);

    }

    void UpdateCollectionUI()
    {


    }

    public bool isAccessOpen(string id)
    {

        return false;

    }

    int GetIndexItem(string id)
    {


        return 0;
    }

    void Update()
    {
        // Escape closes the window only when this canvas is the top window.
        if (UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
            Close();


        // While the user is logged in, this turns mainWindow on again every frame.
        if (VKController != null && VKController.IsUserLoggedIn())
        {
            mainWindow.gameObject.SetActive(true);
        }

    }

    void ChangeState(VkIntegrationUIState state)
    {

        this.state = state;

        // NOVIS hides mainWindow and MAIN shows it; logoutWindow is left as it was.
        mainWindow.gameObject.SetActive(state == VkIntegrationUIState.MAIN);
        switch (state)
        {

            case VkIntegrationUIState.NOVIS:
                break;
            case VkIntegrationUIState.MAIN:
                UpdateCollectionUI();
                break;

        }
    }

    #endregion
}
