/*
 * Each public method shows or hides one of the panels held by the InfoSettings instance and sets
 * the shared static InfoSettings.state, and some of them also set the static gameTimer. Start
 * looks up that instance, so no method can be called before Start has run. Closing the skin,
 * difficulty, tutorial or setting panel always returns to home. Closing the option panel resumes
 * playing with the timer running.
 */
using UnityEngine;

/// <summary>
/// Opens and closes the panels that InfoSettings holds and sets the game's static state.
/// </summary>
public class GameManager : MonoBehaviour
{
    InfoSettings info;          //판넬을 가진 설정

    void Start()
    {
        // Takes the first InfoSettings among the scene's objects; if there is none, info stays
        // null and every method below throws.
        info = FindObjectOfType<InfoSettings>();
    }

    public void skinPanelClose()            //스킨창 닫기
    {
        info.optionSkinPanel.SetActive(false);
        InfoSettings.state = GameState.home;
    }

    public void difficultPanelClose()       //난이도창 닫기
    {
        info.optionDifficultPanel.SetActive(false);
        InfoSettings.state = GameState.home;
    }

    public void tutorialPanelClose()        //튜토리얼창 닫기
    {
        info.optionTutorialPanel.SetActive(false);
        InfoSettings.state = GameState.home;
    }

    public void settingPanelClose()         //세팅창 닫기
    {
        info.optionSettingPanel.SetActive(false);
        InfoSettings.state = GameState.home;
    }

    public void optionPanelOpen()           //옵션창 열기
    {
        info.optionOptionPanel.SetActive(true);
        InfoSettings.state = GameState.optionOpen;
        InfoSettings.gameTimer = GameTimer.stop;
    }

    public void optionPanelClose()          //옵션창 닫기
    {
        info.optionOptionPanel.SetActive(false);
        InfoSettings.state = GameState.playing;
        InfoSettings.gameTimer = GameTimer.play;
    }

    public void gameExitPanelOpen()         //나가기창 열기
    {
        info.optionGameExitPanel.SetActive(true);
        InfoSettings.state = GameState.gameShutdown;
    }

    public void gameExitChoose(bool isExit)     //나가기 선택
    {
        if (isExit)
        {
            // Quitting leaves the exit panel open and the state at gameShutdown.
            Application.Quit();
        }
        else
        {
            info.optionGameExitPanel.SetActive(false);
            InfoSettings.state = GameState.home;
        }
    }

    public void homePanelOpen()             //홈으로
    {
        // Both end panels are hidden, whichever one is showing, so the method serves a cleared
        // game and a lost game alike.
        info.optionGameClearPanel.SetActive(false);
        info.optionGameOverPanel.SetActive(false);
        info.optionHomePanel.SetActive(true);
        InfoSettings.state = GameState.home;
        InfoSettings.gameTimer = GameTimer.stop;
    }
}
