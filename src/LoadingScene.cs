using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public Image fillImage;

    IEnumerator Start()
    {
        yield return loadScene();
    }

    IEnumerator loadScene()
    {
        yield return null;
        AsyncOperation oper = SceneManager.LoadSceneAsync("make888");
        // Activation is allowed at once, so the scene switches as soon as it finishes loading. The
        // loops below fill the bar a step a frame and wait for that.
        oper.allowSceneActivation = true;
        if (oper.isDone)
        {
            oper.allowSceneActivation = true;
        }

        float timer = 0;
        while (timer < 1f)
        {
            fillImage.fillAmount += timer;
            timer += 0.05f;
            yield return null;
        }
        while (!oper.isDone)
        {
            yield return null;
        }
    }

    void update()
    {
        float timer = 0.0f;
        if (timer < 1f)
        {
            fillImage.fillAmount += timer;
            timer += 0.05f;
        }
    }
}
