/*
 * Loads the scene "make888" in the background while easing a progress bar toward the load
 * progress, and lets the scene switch in only once the bar reaches full; the static overload
 * instead records a name and loads that scene at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class testLoadScene : MonoBehaviour
{
    public static string nextScene;

    [SerializeField]
    Image progressBar;

    string nextSceneName;

    void Start()
    {
        StartCoroutine(LoadScene());
    }
    public static void LoadScene(string sceneName)
    {
        nextScene = sceneName;
        SceneManager.LoadScene("make888");
    }

    IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation op = SceneManager.LoadSceneAsync("make888");
        op.allowSceneActivation = false;
        float timer = 0.0f;
        while(!op.isDone)
        {
            yield return null;
            timer += Time.deltaTime;
            if (op.progress >= 0.9f)
            {
                //a값에서 b값까지 t의 값을 보간한다.
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, 1f, timer);
                // Mathf.Lerp clamps t, so once timer reaches 1 the result is exactly 1f and this
                // equality holds.
                if(progressBar.fillAmount == 1.0f)
                {
                    op.allowSceneActivation = true;
                }
            }
            else
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, op.progress, timer);
                if(progressBar.fillAmount >= op.progress)
                {
                    // Resetting timer restarts the easing for the next progress step.
                    timer = 0f;
                }
            }
        }
    }
}
