using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Объект-индикатор погруза
    /// </summary>
    public Image loadingBar;

    public Text loadingText;

    private AsyncOperation async;

    /// <summary>
    /// The LevelLoader that woke last becomes Instance.
    /// </summary>
    public static LevelLoader Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Загрузить сцену смотря по имени. Если указано delated, загрузка прерывается перед включением сцены. 
    /// Чтобы продолжить загрузку нужно нажать любую кнопку.
    /// </summary>
    public void LoadLevel(string sceneName, bool delayed = false)
    {
        StartCoroutine(LoadLevelAsync(sceneName, delayed));
    }

    /// <summary>
    /// Асинхронная подзагрузка
    /// </summary>
    IEnumerator LoadLevelAsync(string sceneName, bool delayed)
    {
       async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone)
        {
            yield return new WaitForEndOfFrame();
            loadingBar.fillAmount = async.progress;

            if (delayed)
            {
                // While activation is held back, Unity stops progress at 0.9. So 0.9 is the point
                // where loading is done and the scene waits for a key.
                // Held back only until loading reaches 0.9, so a tap that allows activation is kept.
                if (async.progress < 0.9f) async.allowSceneActivation = false;
                if (async.progress >= 0.9f)
                {
                    
                    loadingText.text = XLocalization.Get("TouchToStart");
                    loadingText.GetComponent<RandomText>().Stop();
                    loadingBar.fillAmount = 1;
                    // Activation is allowed only on a frame in which some key or touch is held.
                    if (Input.anyKey)
                    {
                        async.allowSceneActivation = true;
                    }  
                }
            }
        }
        yield return async;
    }

    /// <summary>
    /// Фейковая подзагрузка длительностью i секунд. 
    /// Если указано delayed, по окончании ждёт нажатия любой кнопки и загружает первую сцену.
    /// </summary>
    IEnumerator LoadLevelAsync(string sceneName, bool delayed, float i)
    {
        // Fills the bar over i seconds. For example, with i = 2 the bar is half full after one
        // second.
        float t = 0;
        while (t < i)
        {
            yield return new WaitForEndOfFrame();
            t += Time.deltaTime;
            loadingBar.fillAmount = t / i;

            // This branch runs at most once, on the frame where t reaches i. Scene index 1 loads
            // only if a key is held on that frame.
            if (delayed && t >= i)
            {
                loadingText.text = XLocalization.Get("TouchToStart");
                if(loadingText.GetComponent<RandomText>())
                    loadingText.GetComponent<RandomText>().Stop();
                loadingBar.fillAmount = 1;
                loadingBar.transform.parent.gameObject.SetActive(false);
                if (Input.anyKey)
                {
                    SceneManager.LoadScene(1);
                }
            }
        }
        yield return null;
    }
    
}
