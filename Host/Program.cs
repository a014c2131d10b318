// The start of the game: what Unity does before and between the game's own scripts. It points the engine at
// the Assets folder, builds each scene the game loads (1 login, 2 main, 3 battle), starts the managers and hands the
// console to the text screen. `open UICONFIG` stands in for the buttons of screens that open others, `swipe PATH DX DY` for a drag,
// `hold PATH SECONDS` for a long press, `back` for the back button of the top bar, `win` / `lose` for the fight's end.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Application.dataPath = FindAssets();
        // Commands are registered before the managers start and the login level loads. The console
        // loop then blocks until input ends.
        PlayerLoop.RealTime = true;
        Application.SceneBuilder = BuildScene;
        PlayerLoop.AddCommand("open", Open);
        PlayerLoop.AddCommand("hold", Hold);
        PlayerLoop.AddCommand("swipe", Swipe);
        PlayerLoop.AddCommand("back", Back);
        PlayerLoop.AddCommand("win", args => Fight.End(1));
        PlayerLoop.AddCommand("lose", args => Fight.End(0));
        MySystemManager.Instance.InitManagers();
        Application.LoadLevel(LoginScene.Level);
        PlayerLoop.Run(Console.In, Console.Out);
    }

    public static void BuildScene(int level)
    {
        // The UI manager is created before any scene is built, so the scene's scripts find an
        // instance.
        _ = tk2dUIManager.Instance;
        // 1 is login, 2 is main (the screens return there with LoadScene(2)), then battle.
        if (level == LoginScene.Level)
            LoginScene.Build();
        else if (level == 2)
            MainScene.Build();
        else if (level == MyBattleManager.BattleScene)
            BattleScene.Build();
    }

    static string Open(string name)
    {
        // An unknown name gets the list of valid screens in reply.
        if (!Enum.IsDefined(typeof(UIConfig), name))
            return "unknown screen '" + name + "'; screens: " + string.Join(", ", Enum.GetNames(typeof(UIConfig)));
        MyUIManager.Instance.UI_Control.ShowUI((UIConfig)Enum.Parse(typeof(UIConfig), name));
        return "";
    }

    // back: the top bar's back button: the top screen goes back a page (IBackwards), or closes on its first
    public static string Back(string args)
    {
        UIBase top = MyUIManager.Instance.UI_Control.CurrentLayer.GetTop();
        if (top == null)
            return "no screen to go back from";
        IBackwards pages = top as IBackwards;
        // When there is no page to go back to, or Backwards returns false, the screen closes.
        if (pages == null || !pages.Backwards())
            top.Close();
        return "";
    }

    // swipe PATH DX DY: a finger pressed on the item at the corner and lifted DX,DY further
    public static string Swipe(string args)
    {
        string[] words = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject found = words.Length == 3 ? PlayerLoop.Find(words[0]) : null;
        tk2dUIItem item = found == null ? null : found.GetComponent<tk2dUIItem>();
        float dx = 0f, dy = 0f;
        // The word count is checked before parsing. Press must succeed, or the usage text is
        // returned.
        if (item == null || !float.TryParse(words[1], out dx) || !float.TryParse(words[2], out dy) || !item.Press())
            return "usage: swipe PATH DX DY (PATH: an item to click)";
        // The mouse position holds the drag offset only during the release, then goes back to zero
        // for later commands.
        Input.mousePosition = new Vector3(dx, dy, 0f);
        item.Release();
        Input.mousePosition = Vector3.zero;
        return "";
    }

    // hold PATH SECONDS: a finger kept down on the item that long, the screen shown then, and lifted
    static string Hold(string args)
    {
        string[] words = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject found = words.Length == 2 ? PlayerLoop.Find(words[0]) : null;
        tk2dUIItem item = found == null ? null : found.GetComponent<tk2dUIItem>();
        float seconds = 0f;
        if (item == null || !float.TryParse(words[1], out seconds) || !item.Press())
            return "usage: hold PATH SECONDS (PATH: an item to click)";
        PlayerLoop.Wait(seconds);
        // Read before the release because items such as DockedTips hide on up.
        string held = PlayerLoop.Screen();      // what shows only while the finger is down
        item.Release();
        return "while held:\n" + held;
    }

    // 002_Assets/src/Assets of the checkout, above the executable or the current folder
    static string FindAssets()
    {
        // Looks above the executable's folder first, then above the current folder, up to the
        // root. If neither has the folder, this throws.
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string assets = Path.Combine(dir.FullName, "002_Assets", "src", "Assets");
                if (Directory.Exists(assets))
                    return assets;
            }
        }
        throw new DirectoryNotFoundException("002_Assets/src/Assets not found above " + AppContext.BaseDirectory);
    }
}
