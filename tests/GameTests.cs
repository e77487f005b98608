/*
 * xUnit checks of the game, run on the stub engine. Each test resets InfoSettings' statics and the
 * saved data, loads a scene, runs frames with Engine.RunFrame, and then reads texts, sprites,
 * panel activity and the static game state. The helpers read the pads through
 * InfoSettings.touchPad and the child layout that Scenes.Board builds. Output captures console
 * text to see which AdMgr requests were logged. Key presses go through Engine.Press followed by
 * one frame.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time: InfoSettings' statics outlive a scene, as in the engine
public class GameTests
{
    // A fresh install: no saved data, and the statics that Start reads as at launch
    static void Reset(SystemLanguage language)
    {
        Scenes.Register();
        // Saved data also lives in a static dictionary, so it must be cleared or one test's prefs
        // would carry into the next test.
        PlayerPrefs.DeleteAll();
        Application.systemLanguage = language;
        // isFirstStart goes back to 1, and the loading test expects the game to turn it to 0.
        InfoSettings.isFirstStart = 1;
        InfoSettings.correctAnswer = 0;
        InfoSettings.state = GameState.home;
        InfoSettings.gameTimer = GameTimer.stop;
        InfoSettings.difficulty = 1;
        InfoSettings.difficultModeFrame = 0;
        InfoSettings.deltaTimer = 0;
        InfoSettings.isGameRestart = false;
        InfoSettings.forRestartBanner = 0;
        // These static collections keep their entries across scenes, so they are emptied here
        // rather than left for the next load.
        InfoSettings.languageStrings.Clear();
        InfoSettings.fortuneStrings.Clear();
        InfoSettings.fortuneNumber.Clear();
        InfoSettings.termCheckList.Clear();
    }

    static InfoSettings StartGame(SystemLanguage language, Action save = null)
    {
        Reset(language);
        // Saved data is written after the reset but before the scene loads, so the game's Start
        // sees it.
        save?.Invoke();
        SceneManager.LoadScene("make888");
        // Frames run until Start's coroutines and any asynchronous load have finished.
        do
        {
            Engine.RunFrame();
        }
        while (Engine.busy);
        return UnityEngine.Object.FindObjectOfType<InfoSettings>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame();
        }
    }

    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Console.Out is restored in finally, so a failing action still leaves later output on
            // the real console.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static string[] PadNumbers()
    {
        Transform board = InfoSettings.touchPad.transform;
        return Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetChild(0).GetComponent<Text>().text).ToArray();
    }

    static bool Unlocked(InfoSettings info, int skin)
    {
        // A skin counts as unlocked when its lock's icon, child 0, is inactive.
        return !info.disActivationSkin[skin].transform.GetChild(0).gameObject.activeSelf;
    }

    [Fact]
    public void LoadingSceneSwitchesToTheGame()
    {
        Reset(SystemLanguage.English);
        SceneManager.LoadScene("loading");
        Image fill = UnityEngine.Object.FindObjectOfType<Image>();
        // The cap of 100 frames makes a scene that never switches fail the asserts instead of
        // looping forever.
        for (int frame = 0; frame < 100 && (Engine.activeScene != "make888" || Engine.busy); frame++)
        {
            Engine.RunFrame();
        }
        Assert.True(fill.fillAmount > 0f);
        Assert.Equal("make888", Engine.activeScene);
        Assert.Equal(0, InfoSettings.isFirstStart);
        // Loading the game dropped the loading scene's objects.
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScene>());
    }

    [Fact]
    public void ProgressBarFillsBeforeTheGameActivates()
    {
        Reset(SystemLanguage.English);
        SceneManager.LoadScene("progressLoading");
        testLoadScene.LoadScene("stage2");
        // The static call is expected to store the target name and leave make888 active at once.
        Assert.Equal("stage2", testLoadScene.nextScene);
        Assert.Equal("make888", Engine.activeScene);

        SceneManager.LoadScene("progressLoading");
        Image bar = UnityEngine.Object.FindObjectOfType<Image>();
        float last = 0f;
        for (int frame = 0; frame < 300 && Engine.activeScene != "make888"; frame++)
        {
            // The bar may never shrink, and in the frame before the game activates it must read
            // exactly 1.
            Assert.True(bar.fillAmount >= last);
            last = bar.fillAmount;
            Engine.RunFrame();
        }
        Assert.Equal("make888", Engine.activeScene);
        Assert.Equal(1f, last);
    }

    [Fact]
    public void StartUpInEnglishShowsTheFirstBoard()
    {
        InfoSettings info = null;
        string ads = Output(() => info = StartGame(SystemLanguage.English));

        Assert.Equal("0 + 8 = ", info.mainQuestionText.text);
        // The 16 pads hold the numbers 1 to 16 once each, in any order.
        Assert.Equal(Enumerable.Range(1, 16).Select(n => n.ToString()), PadNumbers().OrderBy(int.Parse));
        Transform board = InfoSettings.touchPad.transform;
        for (int i = 0; i < 16; i++)
        {
            string number = PadNumbers()[i];
            // Two-digit numbers use child 2 and one-digit numbers child 3; for "12", child 2 must
            // be active and show skin1[1] and then skin1[2].
            Transform layout = board.GetChild(i).GetChild(number.Length == 2 ? 2 : 3);
            Assert.True(layout.gameObject.activeSelf);
            for (int d = 0; d < number.Length; d++)
            {
                // number[d] - '0' turns a digit character into its sprite index.
                Assert.Same(info.skin1[number[d] - '0'], layout.GetChild(d).GetComponent<Image>().sprite);
            }
        }
        Assert.True(info.optionHomePanel.activeSelf);
        Assert.Contains("showBanner", ads);
        Assert.Equal("Resume", info.optionResume.text);
        // With no saved record, the best score shows dashes.
        Assert.Equal("--:--:--", info.mainBestScoreText.text);
    }

    [Fact]
    public void ConsentPanelFollowsTheLanguage()
    {
        InfoSettings info = StartGame(SystemLanguage.Korean);
        // A Korean device gets the Korean consent panel instead of the home panel; Polish gets the
        // world panel.
        Assert.True(info.optionKoreaRollPanel.activeSelf);
        Assert.False(info.optionHomePanel.activeSelf);
        Assert.Equal("계속하기", info.optionResume.text);

        info = StartGame(SystemLanguage.Polish);
        Assert.True(info.optionWorldRollPanel.activeSelf);
        Assert.False(info.optionKoreaRollPanel.activeSelf);
    }

    [Fact]
    public void SavedDataOfTheOlderKeysIsConverted()
    {
        InfoSettings info = StartGame(SystemLanguage.English, () =>
        {
            // These keys are set without convertComplete, which the next test sets.
            PlayerPrefs.SetFloat("bestRecord", 125.456f);
            PlayerPrefs.SetInt("hardUnlock", 1);
            PlayerPrefs.SetInt("playCnt", 5);
            PlayerPrefs.SetInt("SkinSetting", 1);
        });

        // 125.456 seconds is 2 minutes, 5 seconds and 46 hundredths, shown as 02:05:46.
        Assert.Equal("02:05:46", info.mainBestScoreText.text);
        // hardUnlock shows difficulty image 2 as unlocked, but not image 3.
        Assert.Same(info.changeDifficultImage[1], info.selectDifficultImage[2].sprite);
        Assert.NotSame(info.changeDifficultImage[1], info.selectDifficultImage[3].sprite);
        // After playCnt 5, skins 0 and 1 are unlocked and skin 2 is not; SkinSetting 1 shows skin
        // 1 and turns the color texts and images black.
        Assert.True(Unlocked(info, 0) && Unlocked(info, 1));
        Assert.False(Unlocked(info, 2));
        Assert.All(info.colorImages, image => Assert.Equal(new Color(0, 0, 0), image.color));
        Assert.All(info.colorTexts, text => Assert.Equal(new Color(0, 0, 0), text.color));
        Assert.True(info.activationSkin[1].activeSelf);
    }

    [Fact]
    public void SavedPurchasesUnlockTheirSkins()
    {
        InfoSettings info = StartGame(SystemLanguage.English, () =>
        {
            PlayerPrefs.SetInt("convertComplete", 1);
            PlayerPrefs.SetInt("isBuySkin1Prefs", 1);
            PlayerPrefs.SetInt("isBuySkin2Prefs", 1);
            PlayerPrefs.SetInt("isBuySkin3Prefs", 1);
        });

        // Each bought-skin flag unlocks one of skins 7 to 9 and stops its lock from taking
        // raycasts; skin 6 stays locked.
        Assert.True(Unlocked(info, 7) && Unlocked(info, 8) && Unlocked(info, 9));
        Assert.False(info.disActivationSkin[7].GetComponent<Image>().raycastTarget);
        Assert.False(Unlocked(info, 6));
    }

    [Fact]
    public void PlayTimerRunsOnlyWhilePlaying()
    {
        InfoSettings info = StartGame(SystemLanguage.English);
        InfoSettings.gameTimer = GameTimer.play;
        Frames(130);
        // 130 frames of 1/60 s make about 2.17 s, shown as 00:02:17.
        Assert.Equal("00:02:17", info.mainTimerText.text);

        InfoSettings.gameTimer = GameTimer.stop;
        Frames(30);
        // While the timer is stopped, the text does not change.
        Assert.Equal("00:02:17", info.mainTimerText.text);

        // A device whose locale writes a decimal comma
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            InfoSettings.gameTimer = GameTimer.play;
            Frames(1);
            // With a decimal comma the text must keep the same form; one more frame, about 2.18 s,
            // gives 00:02:18.
            Assert.Equal("00:02:18", info.mainTimerText.text);
        }
        finally
        {
            // The culture is put back even when the assert fails, so later tests format as before.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void DifficultyHidesOrReshufflesThePads()
    {
        StartGame(SystemLanguage.English);
        InfoSettings.gameTimer = GameTimer.play;
        string[] numbers = PadNumbers();
        Frames(152);
        // At difficulty 1, 152 frames set no pad trigger and keep the pad order.
        Assert.Empty(InfoSettings.padAnimator.triggers);
        Assert.Equal(numbers, PadNumbers());

        InfoSettings.difficulty = 3;
        InfoSettings.difficultModeFrame = 0;
        Frames(150);
        // At difficulty 3, with the frame count reset, 150 frames pass quietly and the 151st sets
        // hidePads.
        Assert.Empty(InfoSettings.padAnimator.triggers);
        Frames(1);
        Assert.Contains("hidePads", InfoSettings.padAnimator.triggers);

        InfoSettings.difficulty = 2;
        Frames(152);
        // At difficulty 2, 152 frames reorder the same numbers, and correctAnswer is expected to
        // be 8.
        Assert.NotEqual(numbers, PadNumbers());
        Assert.Equal(numbers.OrderBy(int.Parse), PadNumbers().OrderBy(int.Parse));
        Assert.Equal(8, InfoSettings.correctAnswer);
    }

    [Fact]
    public void RestartAsksForTheBannerAgain()
    {
        StartGame(SystemLanguage.English);
        InfoSettings.isGameRestart = true;
        // After a restart, the banner is not asked for during 240 frames but is on the 241st,
        // which also clears the flag.
        Assert.DoesNotContain("showBanner", Output(() => Frames(240)));
        Assert.Contains("showBanner", Output(() => Frames(1)));
        Assert.False(InfoSettings.isGameRestart);
    }

    [Fact]
    public void BackKeyOpensAndClosesPanels()
    {
        InfoSettings info = StartGame(SystemLanguage.English);
        Action escape = () =>
        {
            // A key counts only in the frame that follows its press, so each Escape gets exactly
            // one frame.
            Engine.Press(KeyCode.Escape);
            Engine.RunFrame();
        };

        // From home, Escape opens the exit panel, and a second Escape closes it again.
        escape();
        Assert.True(info.optionGameExitPanel.activeSelf);
        Assert.Equal(GameState.gameShutdown, InfoSettings.state);
        escape();
        Assert.False(info.optionGameExitPanel.activeSelf);
        Assert.Equal(GameState.home, InfoSettings.state);

        foreach ((GameState state, GameObject panel) in new[] { (GameState.skinOpen, info.optionSkinPanel),
            (GameState.diffOpen, info.optionDifficultPanel), (GameState.helpOpen, info.optionTutorialPanel),
            (GameState.setting, info.optionSettingPanel) })
        {
            // Each option panel closes back to home.
            InfoSettings.state = state;
            panel.SetActive(true);
            escape();
            Assert.False(panel.activeSelf);
            Assert.Equal(GameState.home, InfoSettings.state);
        }

        InfoSettings.state = GameState.playing;
        InfoSettings.gameTimer = GameTimer.play;
        // While playing, Escape opens the option panel and stops the timer; the next Escape closes
        // it and resumes.
        escape();
        Assert.True(info.optionOptionPanel.activeSelf);
        Assert.Equal(GameTimer.stop, InfoSettings.gameTimer);
        escape();
        Assert.False(info.optionOptionPanel.activeSelf);
        Assert.Equal(GameState.playing, InfoSettings.state);
        Assert.Equal(GameTimer.play, InfoSettings.gameTimer);

        foreach (GameState end in new[] { GameState.gameClear, GameState.gameOver })
        {
            // At a game end, Escape hides both end panels and shows home.
            InfoSettings.state = end;
            info.optionHomePanel.SetActive(false);
            info.optionGameClearPanel.SetActive(true);
            info.optionGameOverPanel.SetActive(true);
            escape();
            Assert.True(info.optionHomePanel.activeSelf);
            Assert.False(info.optionGameClearPanel.activeSelf || info.optionGameOverPanel.activeSelf);
            Assert.Equal(GameState.home, InfoSettings.state);
        }
    }
}
