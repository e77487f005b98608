using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Update's Escape handler branches on these states; any state it does not list ignores the key.
/// </summary>
public enum GameState
{
    home,           //홈
    playing,        //플레이중
    stop,           //게임 일시정지 상태
    playEnd,        //게임 끝
    skinOpen,       //스킨창 열림
    optionOpen,     //설정창 열림
    diffOpen,       //난이도창 열림
    helpOpen,       //게임 시작 첫화면이나 이용방법 보기
    setting,        //게임 세팅 창
    gameClearExit,  //게임 완료 나가기
    gameClear,      //게임을 완료함
    gameOverExit,   //게임 에러 나가기
    gameOver,       //게임 에러
    gameShutdown    //게임 완전 종료
}
/// <summary>
/// Holds game-wide state in static fields and runs one-time setup. Statics outlive scene reloads,
/// which is why setup is gated by isFirstStart.
/// </summary>
public class InfoSettings : MonoBehaviour
{
    public static string questionNum = string.Empty;    //정답 문자열
    public static int frame = 0;                        //프레임 정수  
    public static int isManagerStart = 1;               //스타트 정수
    public static int resetCount = 0;                   //게임판 배치 애니 더블 호출 방지 정수
    public static int panelHelpNum = 8;                 //+8을 덜 해주는 변수

    public static bool bPaused = false;                 //일시정지
    public static bool isHomeKey = true;                //HomeKey 활성화

    public static float deltaTimer;                     //게임 경과 시간
    public static float bestRecord;                     //최고 기록

    public static float forRestartBanner;               //게임이 이어졌는지 체크 
    public static GameObject touchPad;                  //배경에 띄울 게임판
    public static Animator padAnimator;                 //게임판의 애니메이션 효과 

    public static AudioSource dieSound;                 //게임 오버와 경과 소리
    public static AudioSource goodSound;                //게임 완료 소리
    public static AudioSource lastSound;                //마지막 1% 때 소리
    public static AudioSource optionSound;              //팝업창, 성공 버튼 소리

    public static int languageNum = 0;                 //Locaization

    public static bool isGameOverDiffOpen = false;
    public static bool isGameRestart = false;           //게임을 재시작함

    public static List<GameObject> notes = new List<GameObject>();      //판넬 

    public static List<int> ansNums = new List<int>();                  //정답 반환

    public static List<int> fortuneNumber = new List<int>();            //운세 숫자 리스트

    /// <summary>
    /// These three arrays are scratch buffers shared by numberSetting. Each call overwrites only as
    /// many slots as the number has digits, so later slots keep earlier values.
    /// </summary>
    public static Sprite[] sprites = new Sprite[3];     //Sprite 배열
    public static Image[] images = new Image[3];        //Image 배열
    public static string[] strings = new string[3];     //배열 문자 

    public static string[] localization;                                        //번역
    public static List<string> languageStrings = new List<string>();           //번역 문자들
    public static List<string> fortuneStrings = new List<string>();             //운세 문자들

    public static bool koreaRollAccept1 = false;                       //버튼을 눌렀는지 확인
    public static bool koreaRollAccept2 = false;                       //버튼을 눌렀는지 확인
    public static bool worldRollAccept = false;                         //버튼을 눌렀는지 확인

    public static int isRemoveAdsPrefs = 0;                    //영구 BM상품 구매체크
    public static int isBuySkin1Prefs = 0;                     //보빨갱이 구매체크
    public static int isBuySkin2Prefs = 0;                     //보파랭이 구매체크
    public static int isBuySkin3Prefs = 0;                     //보초록이 구매체크


    public static int tutorialPage = 1;                 //첫페이지 간단설명 정수

    public static int correctAnswer = 0;                //정답
    public static int addAnswer = 8;                    //8

    public Image[] colorImages;
    public Text[] colorTexts;

    public static int difficulty = 1;           //난이도 단계 확인
    public static int panelCnt = 16;            //판넬의 갯수

    public GameObject touchPad16;       //16개
    public GameObject touchPad25;       //25개
    public static int isFirstStart = 1; //최초 실행 확인

    public static int difficultModeFrame = 0;
    public static AdMgr adm;                        //광고 매니저
    public static MainMenu admApple;
    public static GameManager gameManager;          //게임 매니저
    /// <summary>
    /// Keys 0–11 map to skin1–skin12, one lower than the field names. Each array holds digit
    /// sprites at 0–9 and the background at 10, so it needs at least 11 entries.
    /// </summary>
    private Dictionary<int, Sprite[]> skinMap = new Dictionary<int, Sprite[]>();    //스킨 딕트

    #region Skin1~Skin12
    public Sprite[] skin1;
    public Sprite[] skin2;

    public Sprite[] skin3;
    public Sprite[] skin4;
    public Sprite[] skin5;

    public Sprite[] skin6;
    public Sprite[] skin7;
    public Sprite[] skin8;
    public Sprite[] skin9;

    public Sprite[] skin10;
    public Sprite[] skin11;
    public Sprite[] skin12;
    #endregion

    public GameObject[] activationSkin;     //보이는 스킨
    public GameObject[] disActivationSkin;  //보이지 않는 스킨

    public Color[] skinPadColor;        //스킨 판넬의 칼라
    public static int skinSettingPrefs = 0;        //선택된 스킨 번호

    public static float bestRecordPrefs = 0;           //프리팹 베스트 기록
    public static int rollAcceptPrefs = 0;             //프리팹 롤링 등의 뷰 허가

    public static int isDiff1ClearPrefs = 0;                   //하드 클리어
    public static int isDiff2ClearPrefs = 0;                   //인텐스 클리어
    public static int isDiff3ClearPrefs = 0;                   //임파서블 클리어
    public static int isDiff4ClearPrefs = 0;                   //시리어슬리 클리어
    public static int isDiff5ClearPrefs = 0;                   //운세 클리어

    public static int isDiff1FastClearPrefs = 0;               //하드 3분 이내 클리어
    public static int isDiff2FastClearPrefs = 0;               //인텐스 3분 이내 클리어
    public static int isDiff3FastClearPrefs = 0;               //임파서블 3분 이내 클리어
    public static int isDiff4FastClearPrefs = 0;               //시리어슬리 3분 이내 클리어
    public static int isDiff5FastClearPrefs = 0;               //운세 3분 이내 클리어

    public static int playCntPrefs = 0;                        //게임 시작 카운팅
    public static int clearCntPrefs = 0;                       //게임 완료 카운팅

    public static int isSound = 1;                      //체크 벨류
    public static int isMusic = 1;                      //체크 벨류

    public Text gameClearShare, gameClearNewGame,
                gameOverTryAgain, gameOverSecondChance, gameOverNewgame, difficultCasual,
                difficultHard, difficultIntense, difficultImpossible, difficultSeriously,
                gameExitQuestion, gameExitYes, gameExitNo, gameExitMoreGames,
                alertPanelOK, optionHome, optionNewGame, optionResume, homeSetting;

    public GameObject[] sounds;                 // 해당 오디오들
    public static List<string> termCheckList = new List<string>();               // 이용약관들
    public GameObject mainSoundCanvas;          // 오디오 관련 캔버스

    public Image soundImage;
    public Image settingSoundImage;
    public Sprite[] soundSprites;

    public Image musicImage;
    public Image settingMusicImage;
    public Sprite[] musicSprite;

    public Color[] selectDifficultColor;        //난이도 표시
    public Text[] selectDifficultText;          //난이도 표시
    public Image[] selectDifficultImage;        //난이도 표시
    public Sprite[] changeDifficultImage;       //난이도 표시

    public Text mainQuestionText;
    public Text mainTimerText;
    public Text mainBestScoreText;

    public Image mainBackColor;             //메인 창 배경
    public Image[] mainImageColor;          //메인 칼라 변경
    public Text[] mainTextColor;            //메인 칼라 변경

    public static GameState state = GameState.home;         //게임 상태 확인
    public static GameTimer gameTimer = GameTimer.stop;     //게임 시간 상태 확인
    public static string userSystemLanguage;                //시스템 언어

    public static Color mainBlackColor;               //글씨 색 검정
    public static Color mainWhiteColor;               //글씨 색 흰색

    public Sprite[] homeSprite;                             //행사 진행 홍보 배너
    public Image homeGameCenterImage;                       //깃발 홍보

    public GameObject optionKoreaRollPanel;        //대한민국 롤링 판넬
    public GameObject optionWorldRollPanel;        //세계 국가 롤링 판넬
    public GameObject optionGameOverPanel;         //게임오버 패널
    public GameObject optionGameClearPanel;        //게임 클리어 판넬
    public GameObject optionGameExitPanel;         //게임 나감 판넬
    public GameObject optionGameAlertPanel;        //계임 설명 알림창
    public GameObject optionOptionPanel;           //옵션 창
    public GameObject optionSettingPanel;          //세팅 창
    public GameObject optionSkinPanel;             //스킨 창
    public GameObject optionDifficultPanel;        //난이도 창
    public GameObject optionTutorialPanel;         //이상한 친구 튜토리얼 창
    public GameObject optionHomePanel;             //모든 버튼이 있는 업데이트 창


    public Sprite acceptImage;       // 승인
    //게임 오버

    public GameObject gameOverSecondChancePanel;        //게임 오버 2번 빠지면 다시하기 버튼 안보임
    public GameObject gameOverNewGamePanel;             //게임 오버 게임 하나 클리어하면 다시 추가됨

    public Text gameOverEncourageMessage;    // 격려해주는 글
    public Text gameOverRecordMessage;       // 게임을 기록을 하며 노는 곳

    //운세

    public Text clearFortuneMessageText;      // 게임 클리어 메시지
    public Text clearFortuneNumberText;       // 게임 클리어 숫자
    public Text clearFortuneRecordText;       // 게임 클리어 기록

    //게임 설명

    public GameObject alertBackImage;        //게임 시작시 이미지
    public Text optionAlertText;             //게임 시작시 글씨

    //튜토리얼

    public Sprite[] tutorialChangeImage;       //튜토리얼 글씨 이미지 

    public Image tutorialImage;                // 튜토리얼 그림
    public Text tutorialQuestionText;          // 튜토리얼 문제 글씨
    public Text tutorialExplainText;           // 튜토리얼 설명 글씨
    public Text tutorialPageText;              // 튜토리얼 페이지 

    public GameObject[] pageRollObject;        // 구룬 롤 페이지

    IEnumerator Start()       //시작
    {
        // This is a static flag, so the setup runs once per process. Reloading the scene later
        // skips all of it, including the first question.
        if (isFirstStart == 1)
        {
            Application.targetFrameRate = 60;
            // 최초 실행 시 한번만 실행되는 함수
            yield return beforeDataConvert();                   // 기존 Data를 콘버팅화
            yield return loadPrefsData();                       // 데이터 로드
            yield return settingResources();                    // 리소스 설정
            adm.RequestInterstitial();                          // 전면 광고 설정
            adm.RequestInterstitial2();                         // 전면 광고 설정
            adm.RequestInterstitial3();                         // 전면 광고 설정
            adm.RequestInterstitial4();                         // 전면 광고 설정
            adm.RequestInterstitial5();                         // 전면 광고 설정
            adm.RequestInterstitial6();                         // 전면 광고 설정

            // Sets languageNum and userSystemLanguage, which isRollPanelOpen reads right after.
            yield return settingLanguage();                 // 언어 체크
            isRollPanelOpen();
            // Fills notes, which SkinSetting indexes when makeQuestion builds the first board.
            yield return formatSettings();                  // 초기 게임 셋팅
            yield return recordSetting();                   // 기록 셋팅 
            homeGameCenterImage.sprite = homeSprite[0];     // 깃발
            //스킨 설정에 따라 다르게 보여줌
            activationSkin[skinSettingPrefs].SetActive(true);
            // 게임 상태 리셋
            state = GameState.home;
            gameTimer = GameTimer.stop;
            isFirstStart = 0;

            makeQuestion();
        }
    }

    /// <summary>
    /// Whole hours are dropped because minutes wrap at 60. Example: 125.456 gives minutes 02 and
    /// seconds 05, and "0125.46" yields hundredths 46, so the result is "02:05:46".
    /// </summary>
    public string floatToString(float n)       //시간을 분:초:1/100초 문자열로 변환
    {
        string minutes = Mathf.Floor(n % 3600f / 60f).ToString("00");
        string seconds = Mathf.Floor(n % 60f).ToString("00");
        string[] parts = n.ToString("0000.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
        return minutes + ":" + seconds + ":" + parts[1];
    }

    public IEnumerator formatSettings()       // 포맷설정
    {
        yield return null;

        mainTimerText.text = "00:00:00";            //타이머 텍스트 초기화
        // Cleared first so a repeated call does not stack duplicates.
        notes.Clear();                              //판넬 초기화
        ansNums.Clear();                            //답 넘버 초기화

        adm.RequestBanner();                        //광고 배너 초기화    
        adm.RequestExitBanner();                    //광고 배너 나가기 초기화
        adm.RequestRewardBasedVideo();              //광고 보기 초기화

        unlockChecking();                           //언락 체크

        yield return padSetting();                 //패드 셋팅 

        //판넬의 초기화 이다. Notes리스트에 에각 판넬을 넣어준다. ansNums 에 판넬 숫자 추가    
        for (int i = 0; i < panelCnt; i++)
        {
            notes.Add(touchPad.transform.GetChild(i).gameObject);
            ansNums.Add(i);
        }
        //난이도 초기화
        selectDifficultText[difficulty].color = selectDifficultColor[1];
        selectDifficultImage[difficulty].sprite = changeDifficultImage[0];
    }

    /// <summary>
    /// There is no yield inside, so the body runs at once when called. The null it returns only
    /// makes the caller wait one frame.
    /// </summary>
    IEnumerator padSetting()       // 패드 판넬 세팅
    {
        if (panelCnt == 16)     //  패널 카운트로 16인지 25인지 확인 후 해당 UI를 띄워줌
        {
            touchPad16.SetActive(true);
            touchPad25.SetActive(false);
            touchPad = touchPad16;
        }
        else
        {
            touchPad16.SetActive(false);
            touchPad25.SetActive(true);
            touchPad = touchPad25;
        }
        padAnimator = touchPad.GetComponent<Animator>();        //배경에 띄울 게임판
        return null;
    }

    /// <summary>
    /// Calling this again with the same prefs changes nothing, since unlockSkin and unlockDifficult
    /// only restyle UI.
    /// </summary>
    public void unlockChecking()       //업적 달성 체크
    {
        if (isBuySkin1Prefs == 1)               //보빨갱이 구매
        {
            unlockSkin(7);                      //보빨갱이 스킨
        }
        if (isBuySkin2Prefs == 1)               //보파랭이 구매
        {
            unlockSkin(8);                      //보파랭이 스킨
        }
        if (isBuySkin3Prefs == 1)               //보초록이 구매
        {
            unlockSkin(9);                      //보초록이 스킨
        }
        if (playCntPrefs > 4)                //플레이 카운트를 5번이상 했을 경우
        {
            unlockSkin(0);                      //보늬니 언락
        }
        if (isDiff1ClearPrefs == 1)             //클리어에 성공했을 경우
        {
            unlockDifficult(2);                 //다음 난이도 언락
            unlockSkin(1);                      //스퓌입니다 언락
        }
        if (clearCntPrefs > 4)               //클리어 카운트를 5번 이상 했을 경우
        {
            unlockSkin(2);                      //먼가 귀연놈이 온다 언락
        }
        if (isDiff2ClearPrefs == 1)             //클리어에 성공했을 경우
        {
            unlockDifficult(3);                 //다음 난이도 언락
            unlockDifficult(4);                 //다음 난이도 언락
            unlockDifficult(5);                 //다음 난이도 언락
            unlockSkin(3);                      //하아 긴장感 언락
        }
        if (isDiff3ClearPrefs == 1 && isDiff4ClearPrefs == 1 && isDiff5ClearPrefs == 1)   //어려운 난이도 클리어
        {
            unlockSkin(4);                      //원실 보기 힘들군아 언락
        }
        // 0 means no record is saved, so it is excluded; 180 s is the three-minute mark.
        if (bestRecordPrefs < 180 && bestRecordPrefs != 0)   // 3분의 기록
        {
            unlockSkin(5);                      //뭘 해도 평온한 언락
        }
        if (isDiff1FastClearPrefs == 1 && isDiff2FastClearPrefs == 1 && isDiff3FastClearPrefs == 1 &&
            isDiff4FastClearPrefs == 1 && isDiff5FastClearPrefs == 1)   //3분 이내 클리어
        {
            unlockSkin(6);                      //보지마 언락
        }
    }

    //난이도
    public void unlockDifficult(int unlockNum)     //다음 난이도 업적 체크
    {
        Image textBox = selectDifficultImage[unlockNum];
        textBox.sprite = changeDifficultImage[1];
    }
    //업적달성
    public void unlockSkin(int unlockNum)      //스킨 업적 체크
    {
        // The lock overlay is hidden by making it transparent, letting taps pass through it and
        // hiding its child 0.
        GameObject unlockSkin = disActivationSkin[unlockNum];
        unlockSkin.transform.GetComponent<Image>().raycastTarget = false;    //레이캐스트 타겟 초기화
        unlockSkin.transform.GetComponent<Image>().color = new Color(0, 0, 0, 0);  //색 초기화
        unlockSkin.transform.GetChild(0).gameObject.SetActive(false);       //비활성화된 채로 결과 값 체크하는 것들 0번 이 꺼짐
    }

    public IEnumerator recordSetting()           //기록 셋팅
    {
        yield return null;

        // PlayerPrefs returns 0 for a missing key, so 0 stands for no record yet.
        if (bestRecordPrefs != 0)      //기록이 0 이상이면
        {
            mainBestScoreText.text = floatToString(bestRecordPrefs);     //스트링으로 옮겨 준다
        }
        else                             //그 게 아니면 초기화
        {
            mainBestScoreText.text = "--:--:--";
        }
        //배너 광고 보기
        if (rollAcceptPrefs == 1)
        {
            adm.showBanner();
        }
    }

    public void SkinSetting()             //스킨 셋팅
    {
        Color backgroundColor;              //배경 컬러
        // Skins 1 and 11 take black for the UI colors; every other skin takes white.
        if (skinSettingPrefs == 11 || skinSettingPrefs == 1)      //검은 색일때
        {
            backgroundColor = mainBlackColor;
        }
        else                                                      //흰 색일때
        {
            backgroundColor = mainWhiteColor;
        }

        for (int i = 0; i < colorImages.Length; i++)            //배경 색 설정
        {
            colorImages[i].color = backgroundColor;
        }
        for (int i = 0; i < colorTexts.Length; i++)             //텍스트 칼라 설정
        {
            colorTexts[i].color = backgroundColor;
        }

        for (int i = 0; i < panelCnt; i++)                      //판넬카운트 만큼 돌림
        {
            // skinPadColor needs an entry for every skin index in use.
            notes[i].GetComponent<Image>().color = skinPadColor[skinSettingPrefs];
        }
        // Index 10 of each skin array is the background sprite.
        mainBackColor.sprite = skinMap[skinSettingPrefs][10];
    }

    public static void ShuffleList<T>(List<T> list)             //리스트 섞기
    {
        int rand1, rand2;
        T temp;
        // Each pass swaps two random positions, which may be the same one. Elements are only
        // reordered, and an empty list is left as is.
        for (int i = 0; i < list.Count; i++)
        {
            rand1 = Random.Range(0, list.Count);
            rand2 = Random.Range(0, list.Count);

            temp = list[rand1];
            list[rand1] = list[rand2];
            list[rand2] = temp;
        }
    }

    public void makeQuestion()            //질문 만들기
    {
        // Shows the sum before adding, then stores it. From 0 the text is "0 + 8 = " and
        // correctAnswer becomes 8.
        mainQuestionText.text = correctAnswer + " + "
            + addAnswer + " = ";
        correctAnswer += addAnswer;
        StartCoroutine(makePanel());
    }

    IEnumerator makePanel()           //판넬 만들기
    {
        yield return null;

        ShuffleList(ansNums);           //판넬 초기화

        SkinSetting();                 //스킨 셋팅

        for (int i = 0; i < panelCnt; i++)        //답을 구함
        {
            // Numbers run down from correctAnswer + panelHelpNum. Example with 16 panels and
            // correctAnswer 8: the values are 16 down to 1 with the answer at i = 8, and
            // ansNums[i] scatters them across the pad.
            int ans = (correctAnswer + panelHelpNum) - i;
            touchPad.transform.GetChild(ansNums[i]).gameObject.transform.GetChild(0).GetComponent<Text>().text = ans.ToString();
            numberSetting(ans, ansNums[i]);
        }
    }

    public void numberSetting(int num, int noteNum)   //넘버 셋팅
    {

        Transform note = notes[noteNum].transform;          //판넬 정보 얻어옴

        //숫자판 모드 0개
        for (int a = 1; a < 4; a++)
        {
            // Children 1–3 hold the three-, two- and one-digit layouts. All are hidden first so
            // only the matching one shows.
            note.GetChild(a).gameObject.SetActive(false);     //0개일 경우에는 3개가 꺼져 있고 0번의 숫자 배열만 나옴
        }

        GameObject whichNumber;                           //몇 번째 오브젝트를 보여줄것인가

        // Example: 107 uses child 1 with "1", "0", "7".
        if (num > 99) // 3개
        {
            //세 자리일 경우 숫자표시하는 것이 1번
            whichNumber = note.GetChild(1).gameObject;
            whichNumber.SetActive(true);
            questionNum = num.ToString();        //정답을 스트링으로 변환
            strings[0] = questionNum.Substring(0, 1);       //자리수 구하고 나눠서 스트링에 다시 넣어줌
            strings[1] = questionNum.Substring(1, 1);
            strings[2] = questionNum.Substring(2, 1);
        }
        else if (num > 9) // 2개
        {
            //두 자리일 경우 숫자표시하는 것이 2번
            whichNumber = note.GetChild(2).gameObject;
            whichNumber.SetActive(true);
            questionNum = num.ToString();
            strings[0] = questionNum.Substring(0, 1);       //자리수 구하고 나눠서 스트링에 다시 넣어줌
            strings[1] = questionNum.Substring(1, 1);
        }
        else // 1개
        {
            // 한 자리일 경우 숫자표시하는 것이 3번
            whichNumber = note.GetChild(3).gameObject;
            whichNumber.SetActive(true);
            questionNum = num.ToString();       //자리수 구하고 나눠서 스트링에 다시 넣어줌
            strings[0] = questionNum.Substring(0, 1);
        }
        //선택된 숫자의 숫자배열부터 숫자판에 배열되어있는 숫자 배경을 보여줌.
        for (int i = 0; i < whichNumber.transform.childCount; i++)
        {
            // Each digit 0–9 indexes the matching sprite of the current skin.
            int idx = System.Convert.ToInt32(strings[i]);
            images[i] = whichNumber.transform.GetChild(i).GetComponent<Image>();
            sprites[i] = skinMap[skinSettingPrefs][idx];
            images[i].sprite = sprites[i];
        }

        // Restarts the 150-frame countdown in Update after every new board.
        if (difficulty > 1)     //난이도 모드의 프레임 카운트 리셋
        {
            difficultModeFrame = 0;
        }
    }

    IEnumerator checkLanguage()         //언어 체크
    {
        // The SystemLanguage enum name is compared here. The result is a column index into the
        // Localization file, with column 3 as the fallback.
        userSystemLanguage = Application.systemLanguage.ToString();

        if (userSystemLanguage == "Korean")
        {
            languageNum = 4;
        }
        else if (userSystemLanguage == "French")
        {
            languageNum = 5;
        }
        else if (userSystemLanguage == "German")
        {
            languageNum = 6;
        }
        else if (userSystemLanguage == "Russian")
        {
            languageNum = 7;
        }
        else if (userSystemLanguage == "Spanish")
        {
            languageNum = 8;
        }
        else if (userSystemLanguage == "Turkish")
        {
            languageNum = 9;
        }
        else if (userSystemLanguage == "Italian")
        {
            languageNum = 10;
        }
        else if (userSystemLanguage == "Portuguese")
        {
            // Portuguese and Brazil share column 11.
            languageNum = 11;
        }
        else if (userSystemLanguage == "Brazil")
        {
            languageNum = 11;
        }
        else if (userSystemLanguage == "Japanese")
        {
            languageNum = 12;
        }
        else if (userSystemLanguage == "ChineseSimplified")
        {
            languageNum = 13;
        }
        else if (userSystemLanguage == "ChineseTraditional")
        {
            languageNum = 14;
        }
        else if (userSystemLanguage == "Thai")
        {
            languageNum = 15;
        }
        else if (userSystemLanguage == "Malay")
        {
            languageNum = 16;
        }
        else if (userSystemLanguage == "Indonesian")
        {
            languageNum = 17;
        }
        else
        {
            languageNum = 3;
        }
        yield return null;
    }

    IEnumerator settingLanguage()     //언어 셋팅
    {
        yield return checkLanguage();       //언어 체크

        TextAsset languageText = Resources.Load<TextAsset>("Localization");     //텍스트 배열 로드해옴
        string[] lines = languageText.text.Split('\n');      //줄바꿈 기준으로 나눔
        for (int i = 4; i < lines.Length; i++)
        {
            string[] localizationSentences = lines[i].Split(',');
            languageStrings.Add(localizationSentences[languageNum]);
        }
        //일본어, 중국어, 한국어는 해당 언어의 운세 사용
        if (languageNum == 12 || languageNum == 13 || languageNum == 14 || languageNum == 4)
        {
            for (int i = 69; i < 218; i++)
            {
                string[] localizationSentences = lines[i].Split(',');
                fortuneStrings.Add(localizationSentences[languageNum]);
            }
        }
        else      //그 외에는 영어 운세 사용
        {
            for (int i = 69; i < 218; i++)
            {
                string[] localizationSentences = lines[i].Split(',');
                fortuneStrings.Add(localizationSentences[3]);
            }
        }
        allLanguageSetting();
        yield return null;
    }

    void allLanguageSetting()
    {
        // These indices are positions in languageStrings, not file lines. Indices 7 and 23 are
        // each reused by several buttons.
        gameClearShare.text = languageStrings[3];
        gameClearNewGame.text = languageStrings[7];

        gameOverNewgame.text = languageStrings[7];
        gameOverTryAgain.text = languageStrings[30];
        gameOverSecondChance.text = languageStrings[35];

        difficultCasual.text = languageStrings[12];
        difficultHard.text = languageStrings[13];
        difficultIntense.text = languageStrings[14];
        difficultImpossible.text = languageStrings[15];
        difficultSeriously.text = languageStrings[16];

        alertPanelOK.text = languageStrings[23];

        gameExitQuestion.text = languageStrings[31];
        gameExitYes.text = languageStrings[23];
        gameExitNo.text = languageStrings[24];

        optionHome.text = languageStrings[29];
        optionNewGame.text = languageStrings[7];
        optionResume.text = languageStrings[25];

        homeSetting.text = languageStrings[28];
    }
    //롤 체크
    public void isRollPanelOpen()
    {

        // Each line of GDPRCountry is matched against the system language name, not a country.
        TextAsset termText = Resources.Load<TextAsset>("GDPRCountry");
        string[] lines = termText.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            termCheckList.Add(lines[i]);
        }

        if (rollAcceptPrefs == 0)    //동의를 받지 않았을 경우
        {
            // Korean is checked first and gets its own consent panel. The banner is shown at once
            // only when no consent panel is needed or consent is already stored.
            if (languageNum == 4)//대한민국일 경우
            {
                optionKoreaRollPanel.SetActive(true);
            }
            else if (termCheckList.Contains(userSystemLanguage))    //유럽권
            {
                optionWorldRollPanel.SetActive(true);
            }
            else      //그 외
            {
                optionHomePanel.SetActive(true);
                adm.showBanner();
            }
        }
        else     //동의를 받았을 경우 바로 가동
        {
            optionHomePanel.SetActive(true);
            adm.showBanner();
        }
    }

    IEnumerator beforeDataConvert()       //컨버팅
    {
        // Runs once: it copies values from the older key names to the current ones, then sets
        // convertComplete. Missing old keys read as 0, so a fresh install just writes zeros.
        int isConvertComplete = PlayerPrefs.GetInt("convertComplete");
        if (isConvertComplete == 0)
        {
            PlayerPrefs.SetFloat("bestRecordPrefs", PlayerPrefs.GetFloat("bestRecord"));
            PlayerPrefs.SetInt("isRemoveAdsPrefs", PlayerPrefs.GetInt("BAds"));
            PlayerPrefs.SetInt("isBuySkin1Prefs", PlayerPrefs.GetInt("BSkin1"));
            PlayerPrefs.SetInt("isBuySkin2Prefs", PlayerPrefs.GetInt("BSkin2"));
            PlayerPrefs.SetInt("isBuySkin3Prefs", PlayerPrefs.GetInt("BSkin3"));

            PlayerPrefs.SetInt("rollAcceptPrefs", PlayerPrefs.GetInt("rollAccept"));
            PlayerPrefs.SetInt("skinSettingPrefs", PlayerPrefs.GetInt("SkinSetting"));

            PlayerPrefs.SetInt("isDiff1ClearPrefs", PlayerPrefs.GetInt("hardUnlock"));
            PlayerPrefs.SetInt("isDiff2ClearPrefs", PlayerPrefs.GetInt("allUnlock"));
            PlayerPrefs.SetInt("isDiff3ClearPrefs", PlayerPrefs.GetInt("isDiff3Clear"));
            PlayerPrefs.SetInt("isDiff4ClearPrefs", PlayerPrefs.GetInt("isDiff4Clear"));
            PlayerPrefs.SetInt("isDiff5ClearPrefs", PlayerPrefs.GetInt("isDiff5Clear"));

            PlayerPrefs.SetInt("isDiff1FastClearPrefs", PlayerPrefs.GetInt("isDiff1Under3mClear"));
            PlayerPrefs.SetInt("isDiff2FastClearPrefs", PlayerPrefs.GetInt("isDiff2Under3mClear"));
            PlayerPrefs.SetInt("isDiff3FastClearPrefs", PlayerPrefs.GetInt("isDiff3Under3mClear"));
            PlayerPrefs.SetInt("isDiff4FastClearPrefs", PlayerPrefs.GetInt("isDiff4Under3mClear"));
            PlayerPrefs.SetInt("isDiff5FastClearPrefs", PlayerPrefs.GetInt("isDiff5Under3mClear"));

            PlayerPrefs.SetInt("playCntPrefs", PlayerPrefs.GetInt("playCnt"));
            PlayerPrefs.SetInt("clearCntPrefs", PlayerPrefs.GetInt("clearCnt"));

            PlayerPrefs.SetInt("convertComplete", 1);
        }
        yield return null;
    }
    IEnumerator loadPrefsData()       //저장된 데이터 로드
    {
        // Missing keys read as 0, which every check here treats as not earned or not set.
        bestRecordPrefs = PlayerPrefs.GetFloat("bestRecordPrefs");

        isRemoveAdsPrefs = PlayerPrefs.GetInt("isRemoveAdsPrefs");
        isBuySkin1Prefs = PlayerPrefs.GetInt("isBuySkin1Prefs");
        isBuySkin2Prefs = PlayerPrefs.GetInt("isBuySkin2Prefs");
        isBuySkin3Prefs = PlayerPrefs.GetInt("isBuySkin3Prefs");

        skinSettingPrefs = PlayerPrefs.GetInt("skinSettingPrefs");
        rollAcceptPrefs = PlayerPrefs.GetInt("rollAcceptPrefs");

        isDiff1ClearPrefs = PlayerPrefs.GetInt("isDiff1ClearPrefs");
        isDiff2ClearPrefs = PlayerPrefs.GetInt("isDiff2ClearPrefs");
        isDiff3ClearPrefs = PlayerPrefs.GetInt("isDiff3ClearPrefs");
        isDiff4ClearPrefs = PlayerPrefs.GetInt("isDiff4ClearPrefs");
        isDiff5ClearPrefs = PlayerPrefs.GetInt("isDiff5ClearPrefs");

        isDiff1FastClearPrefs = PlayerPrefs.GetInt("isDiff1FastClearPrefs");
        isDiff2FastClearPrefs = PlayerPrefs.GetInt("isDiff2FastClearPrefs");
        isDiff3FastClearPrefs = PlayerPrefs.GetInt("isDiff3FastClearPrefs");
        isDiff4FastClearPrefs = PlayerPrefs.GetInt("isDiff4FastClearPrefs");
        isDiff5FastClearPrefs = PlayerPrefs.GetInt("isDiff5FastClearPrefs");

        playCntPrefs = PlayerPrefs.GetInt("playCntPrefs");
        clearCntPrefs = PlayerPrefs.GetInt("clearCntPrefs");
        yield return null;
    }

    IEnumerator settingResources()      //리소스 설정
    {
        // The sounds array order is fixed: 0 die, 1 good, 2 last, 3 option.
        dieSound = sounds[0].GetComponent<AudioSource>();
        goodSound = sounds[1].GetComponent<AudioSource>();
        lastSound = sounds[2].GetComponent<AudioSource>();
        optionSound = sounds[3].GetComponent<AudioSource>();
        adm = GameObject.FindObjectOfType<AdMgr>();
        admApple = GameObject.FindObjectOfType<MainMenu>();
        gameManager = GameObject.FindObjectOfType<GameManager>();

        mainBlackColor = new Color(0, 0, 0);
        mainWhiteColor = new Color(1, 1, 1);

        skinMap.Add(0, skin1);
        skinMap.Add(1, skin2);
        skinMap.Add(2, skin3);
        skinMap.Add(3, skin4);
        skinMap.Add(4, skin5);
        skinMap.Add(5, skin6);
        skinMap.Add(6, skin7);
        skinMap.Add(7, skin8);
        skinMap.Add(8, skin9);
        skinMap.Add(9, skin10);
        skinMap.Add(10, skin11);
        skinMap.Add(11, skin12);

        // Fills 1 to 45, which is 45 numbers.
        for (int i = 1; i < 46; i++)
        {
            fortuneNumber.Add(i);
        }
        yield return null;
    }


    void OnApplicationPause(bool pause)
    {
    }

    void Update()
    {
        if (gameTimer == GameTimer.play)// 타이머
        {
            // This counter is frame-based, not time-based: 150 frames is about 2.5 s at the 60 fps
            // target set in Start.
            difficultModeFrame++;
            deltaTimer += Time.deltaTime;
            mainTimerText.text = floatToString(deltaTimer);
        }
        // On difficulty 3 and 5 the pads hide. On 2 and 4 the board is renumbered and reshuffled
        // with the same answer.
        if (difficultModeFrame > 150)
        {
            difficultModeFrame = 0;
            if (difficulty == 3 || difficulty == 5)
            {
                padAnimator.SetTrigger("hidePads");
            }
            else if (difficulty == 2 || difficulty == 4)
            {
                StartCoroutine(makePanel());
            }
        }

        // Counts frames after a restart. Past 240 (about 4 s at 60 fps) the banner is shown again
        // and counting stops.
        if (isGameRestart)              //게임 재시작 배너
        {
            forRestartBanner++;
        }
        if (forRestartBanner > 240)
        {
            forRestartBanner = 0;
            isGameRestart = false;
            adm.showBanner();
        }
        if (Input.GetKeyUp(KeyCode.Escape))         //취소 키 이벤트
        {
            if (state == GameState.skinOpen)
            {
                gameManager.skinPanelClose();
            }
            else if (state == GameState.optionOpen)
            {
                gameManager.optionPanelClose();
            }
            else if (state == GameState.diffOpen)
            {
                gameManager.difficultPanelClose();
            }
            else if (state == GameState.stop || state == GameState.playing)
            {
                gameManager.optionPanelOpen();
            }
            else if (state == GameState.home)
            {
                gameManager.gameExitPanelOpen();
            }
            else if (state == GameState.gameShutdown)
            {
                gameManager.gameExitChoose(false);
            }
            else if (state == GameState.helpOpen)
            {
                gameManager.tutorialPanelClose();
            }
            else if (state == GameState.setting)
            {
                gameManager.settingPanelClose();
            }
            else if (state == GameState.gameClear)
            {
                gameManager.homePanelOpen();
            }
            else if (state == GameState.gameOver)
            {
                gameManager.homePanelOpen();
            }
        }
    }
}
