// The host's part, as the engine would do it: builds the scenes' objects, runs the frames and feeds the
// system language (first argument) and key presses (one key name a line on standard input).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Application.systemLanguage = args.Length > 0 ? Enum.Parse<SystemLanguage>(args[0]) : SystemLanguage.English;
// Scene names must be registered before any scene loads, because loading a scene calls its builder
// from Engine.scenes.
Scenes.Register();
SceneManager.LoadScene("loading");
// Frames run until the game scene is active and no coroutine or asynchronous load is left, so the
// game's Start work has finished before its texts are read.
do
{
    Engine.RunFrame();
}
while (Engine.activeScene != "make888" || Engine.busy);

InfoSettings info = UnityEngine.Object.FindObjectOfType<InfoSettings>();
Console.WriteLine("question: " + info.mainQuestionText.text);
Console.WriteLine("timer: " + info.mainTimerText.text + "  best: " + info.mainBestScoreText.text);
Transform board = InfoSettings.touchPad.transform;
// The board is taken to be square: 16 pads give rows of 4, and 25 pads give rows of 5.
int columns = (int)Math.Sqrt(board.childCount);
for (int row = 0; row < board.childCount; row += columns)
{
    // Child 0 of each pad holds its number Text, as Board builds it; PadLeft(3) right-aligns
    // numbers of up to three digits.
    Console.WriteLine(string.Join(" ", Enumerable.Range(row, columns).Select(i => board.GetChild(i).GetChild(0).GetComponent<Text>().text.PadLeft(3))));
}
Console.WriteLine("panels: " + Scenes.ActivePanels(info));
// GetFields() returns public fields only; the main texts were already printed above, and texts
// that were never set stay null and are skipped.
foreach (FieldInfo field in typeof(InfoSettings).GetFields().Where(f => f.FieldType == typeof(Text)))
{
    string text = ((Text)field.GetValue(info)).text;
    if (text != null && !field.Name.StartsWith("main"))
    {
        Console.WriteLine(field.Name + ": " + text);
    }
}

string line;
// Reading stops at the end of standard input or once the game has asked to quit.
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    // A line that names no KeyCode member is pressed as KeyCode.None; the press counts only during
    // the frame that follows.
    Engine.Press(Enum.TryParse(line.Trim(), out KeyCode key) ? key : KeyCode.None);
    Engine.RunFrame();
    Console.WriteLine(line.Trim() + ": state " + InfoSettings.state + ", panels: " + Scenes.ActivePanels(info));
}

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["loading"] = Loading;
        Engine.scenes["progressLoading"] = ProgressLoading;
        Engine.scenes["make888"] = Game;
    }

    public static string ActivePanels(InfoSettings info)
    {
        // Every public field whose name ends in Panel must hold a GameObject, which Game gives it;
        // the cast fails on any other type.
        return string.Join(" ", typeof(InfoSettings).GetFields()
            .Where(f => f.Name.EndsWith("Panel") && ((GameObject)f.GetValue(info)).activeSelf).Select(f => f.Name));
    }

    static void Loading()
    {
        // The loading scene needs only the LoadingScene script and the Image it fills.
        new GameObject("loading").AddComponent<LoadingScene>().fillImage = New<Image>("fill");
    }

    static void ProgressLoading()
    {
        testLoadScene loader = new GameObject("loading").AddComponent<testLoadScene>();
        // The engine fills [SerializeField] fields from the scene
        typeof(testLoadScene).GetField("progressBar", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, New<Image>("progressBar"));
    }

    static void Game()
    {
        // The objects created here become the new scene's objects, and their Start methods run on
        // the next frame in the order in which they were created.
        InfoSettings info = new GameObject("InfoSettings").AddComponent<InfoSettings>();
        // Each text, image and panel field gets an object of its own, panels hidden
        foreach (FieldInfo field in typeof(InfoSettings).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(Text))
            {
                field.SetValue(info, New<Text>(field.Name));
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(info, New<Image>(field.Name));
            }
            else if (field.FieldType == typeof(GameObject))
            {
                // This gives every public GameObject field a hidden object, not only the panels.
                field.SetValue(info, Hidden(field.Name));
            }
            else if (field.FieldType == typeof(Sprite[]) && field.Name.StartsWith("skin"))
            {
                // Digits 0 to 9, then the background
                field.SetValue(info, Enumerable.Range(0, 11).Select(i => new Sprite { name = field.Name + "_" + i }).ToArray());
            }
        }
        // Boards of 16 and 25 pads replace whatever the loop above put in these fields.
        info.touchPad16 = Board(16);
        info.touchPad25 = Board(25);
        info.sounds = Enumerable.Range(0, 4).Select(i => New<AudioSource>("sound" + i).gameObject).ToArray();
        info.homeSprite = new[] { new Sprite() };
        info.activationSkin = Enumerable.Range(0, 12).Select(i => Hidden("skin" + i)).ToArray();
        // There are twelve skin objects, all hidden, and ten locks; child 0 of each lock is the
        // icon that the tests check.
        info.disActivationSkin = Enumerable.Range(0, 10).Select(i => Lock("lock" + i)).ToArray();
        // The red channel rises by a twelfth per skin, so entry 6 is (0.5, 0.5, 0.5).
        info.skinPadColor = Enumerable.Range(0, 12).Select(i => new Color(i / 12f, 0.5f, 0.5f)).ToArray();
        info.selectDifficultColor = new[] { new Color(1f, 1f, 1f), new Color(1f, 0.8f, 0f) };
        info.selectDifficultText = Enumerable.Range(0, 6).Select(i => New<Text>("difficult" + i)).ToArray();
        info.selectDifficultImage = Enumerable.Range(0, 6).Select(i => New<Image>("difficult" + i)).ToArray();
        // Index 0 is the selected sprite and index 1 the unlocked one, which the tests compare
        // with the difficulty images.
        info.changeDifficultImage = new[] { new Sprite { name = "selected" }, new Sprite { name = "unlocked" } };
        info.colorImages = Enumerable.Range(0, 2).Select(i => New<Image>("colorImage" + i)).ToArray();
        info.colorTexts = Enumerable.Range(0, 2).Select(i => New<Text>("colorText" + i)).ToArray();
        New<AdMgr>("AdMgr");
        New<MainMenu>("MainMenu");
        New<GameManager>("GameManager");
    }

    // A board of pads: each an Image, child 0 its number, children 1 to 3 the three-, two- and one-digit layouts
    static GameObject Board(int pads)
    {
        // The boards are the only objects given an Animator, so the pad triggers that the tests
        // read land on one of them.
        GameObject board = Hidden("touchPad" + pads);
        board.AddComponent<Animator>();
        for (int i = 0; i < pads; i++)
        {
            GameObject pad = Child(board, New<Image>("pad" + i).gameObject);
            Child(pad, New<Text>("number").gameObject);
            // Layouts are added for 3, then 2, then 1 digits, so a pad's child 2 is the two-digit
            // layout and child 3 the one-digit one; each pad ends with 4 children and 6 digit
            // images.
            for (int digits = 3; digits > 0; digits--)
            {
                GameObject layout = Child(pad, new GameObject(digits + " digits"));
                for (int d = 0; d < digits; d++)
                {
                    Child(layout, New<Image>("digit" + d).gameObject);
                }
            }
        }
        return board;
    }

    // A lock over a skin: an Image with one child
    static GameObject Lock(string name)
    {
        GameObject skinLock = New<Image>(name).gameObject;
        Child(skinLock, new GameObject("lockIcon"));
        return skinLock;
    }

    static T New<T>(string name) where T : Component, new()
    {
        // The new GameObject registers itself with the engine, so the component belongs to the
        // scene being built.
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        // The object is inactive from the start, like a panel waiting to be opened.
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Child(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform);
        // Returning the child lets calls nest, as Board does.
        return child;
    }
}
