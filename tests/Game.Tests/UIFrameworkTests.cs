/*
 * Checks the UI stack, message boxes, toasts, layers, the full-screen rule and the grid in the
 * engine driven by PlayerLoop. Every test starts from a reset loop, the checkout's Assets folder
 * and a fresh UI root. It then runs frames and timed waits through PlayerLoop and reads the
 * results from its screen dumps. Screens are shown through the UIControl, whose current layer
 * holds the open screens, and message boxes report their answers through callbacks. The grid tests
 * build their own GridLayout from a text item template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Tests that drive the static engine stand-in share this collection, so they never run in parallel.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

[Collection("Engine")]
public class UIFrameworkTests
{
    /// <summary>
    /// The mask under the top popup; clicking it closes that popup.
    /// </summary>
    const string Mask = "UIRoot/UILayerMask_Top/UIItem";
    /// <summary>
    /// The path prefix of screens in the first layer. A second screen with the same name is
    /// suffixed #2.
    /// </summary>
    const string Layer0 = "UIRoot/UIControl/Layer0/";

    readonly UIControl _control;

    public UIFrameworkTests()
    {
        // Reset before building the root, so each test gets its own UI root.
        PlayerLoop.Reset();
        Application.dataPath = AssetsFolder();
        MyUIManager.Instance.CreateUIRoot();
        // The control is read only after one frame has run on the new root.
        PlayerLoop.Frame();
        _control = MyUIManager.Instance.UI_Control;
    }

    static string AssetsFolder()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the output folder to the one holding Game.csproj. If there is none, dir
        // becomes null and the loop throws.
        while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "002_Assets", "src", "Assets");
    }

    UIMessageBox ShowBox(string text)
    {
        UIMessageBox box = _control.ShowUI(UIConfig.ui_MessageBox) as UIMessageBox;
        box.SetMessage(text, UIMessageBoxType.OkCancel, null);
        // Waits the same half second the tests give a close to finish before handing the box back.
        PlayerLoop.Wait(0.5f);
        return box;
    }

    [Fact]
    public void ShowUIPutsTheScreenOnTopAndClosingBringsBackTheOneBelow()
    {
        UIMessageBox first = ShowBox("first");
        UIMessageBox second = ShowBox("second");

        // The newer box is on top; the older one is deactivated but kept.
        Assert.Same(second, _control.CurrentLayer.GetTop());
        Assert.Contains("\"second\"", PlayerLoop.Screen(Layer0 + "ui_MessageBox#2"));
        Assert.False(first.IsActived);
        Assert.True(second.IsActived);

        second.Close();
        PlayerLoop.Frame();
        Assert.NotEqual(Vector3.one, second.transform.localScale);   // the close tween runs first
        // Until the tween ends, the closing box still counts in the layer.
        Assert.Equal(2, _control.CurrentLayer.NumUI);
        PlayerLoop.Wait(0.5f);

        // Destroyed once the tween ends; Unity's equality makes it compare equal to null.
        Assert.True(second == null);
        Assert.Same(first, _control.CurrentLayer.GetTop());
        Assert.True(first.IsActived);
        Assert.DoesNotContain("second", PlayerLoop.Screen());
    }

    [Fact]
    public void AClickOnTheMaskClosesThePopupAndAnswersCancel()
    {
        UIMessageBox first = ShowBox("first");
        List<UIMessageBoxConfirmType> answers = new List<UIMessageBoxConfirmType>();
        MyUIManager.Instance.ShowMessageBox("second", UIMessageBoxType.OkCancel, answers.Add);
        PlayerLoop.Wait(0.5f);

        // The mask click closes the second box, and its callback receives Cancel.
        PlayerLoop.Execute("click " + Mask);
        PlayerLoop.Wait(0.5f);

        Assert.Equal(new[] { UIMessageBoxConfirmType.Cancel }, answers);
        Assert.Equal(1, _control.CurrentLayer.NumUI);
        Assert.True(first.IsActived);
        Assert.NotNull(PlayerLoop.Find(Mask));              // the mask is back for the box below
        first.Close();
        PlayerLoop.Wait(0.5f);
        Assert.Null(PlayerLoop.Find(Mask));
    }

    [Fact]
    public void TheMessageBoxShowsItsTextAndCallsBackWithTheClickedAnswer()
    {
        List<UIMessageBoxConfirmType> answers = new List<UIMessageBoxConfirmType>();
        MyUIManager.Instance.ShowMessageBox("Quit?", UIMessageBoxType.OkCancel, answers.Add);
        PlayerLoop.Wait(0.5f);
        Assert.Contains("\"Quit?\"", PlayerLoop.Screen());

        PlayerLoop.Execute("click ui_MessageBox/ButtonOk");
        PlayerLoop.Execute("click ui_MessageBox/ButtonOk");   // one answer per box
        PlayerLoop.Wait(0.5f);

        Assert.Equal(new[] { UIMessageBoxConfirmType.OK }, answers);
        // OK, Ok and Confirm all compare equal to the single recorded answer.
        Assert.Equal(UIMessageBoxConfirmType.Ok, answers[0]);
        Assert.Equal(UIMessageBoxConfirmType.Confirm, answers[0]);
        Assert.Equal(0, _control.CurrentLayer.NumUI);

        MyUIManager.Instance.ShowMessageBox("Really?", UIMessageBoxType.OkCancel, answers.Add);
        PlayerLoop.Wait(0.5f);
        PlayerLoop.Execute("click ui_MessageBox/ButtonCancel");
        // Cancel is answered at the click itself, before any wait.
        Assert.Equal(UIMessageBoxConfirmType.Cancel, answers[1]);
    }

    [Fact]
    public void ASingleOKBoxHasNoCancelAndMayHaveNoCallback()
    {
        // No callback is passed, and closing must still work without one.
        MyUIManager.Instance.ShowMessageBox("Server full", UIMessageBoxType.SingleOK);
        PlayerLoop.Wait(0.5f);

        Assert.Null(PlayerLoop.Find("ui_MessageBox/ButtonCancel"));
        PlayerLoop.Execute("click ui_MessageBox/ButtonOk");
        PlayerLoop.Wait(0.5f);
        Assert.Equal(0, _control.CurrentLayer.NumUI);
    }

    [Fact]
    public void ADelayedMessageBoxAppearsAfterItsDelay()
    {
        MyUIManager.Instance.ShowMessageBox("later", UIMessageBoxType.SingleOK, null, 1f);
        PlayerLoop.Wait(0.5f);
        // At 0.5 s into a 1 s delay nothing is shown; at 1.5 s the box is up.
        Assert.Equal(0, _control.CurrentLayer.NumUI);
        PlayerLoop.Wait(1f);
        Assert.Contains("\"later\"", PlayerLoop.Screen());
    }

    [Fact]
    public void TheToastGoesAwayAndTheBusyBannerStaysUntilClosed()
    {
        MyUIManager.Instance.UI_TextTint.Show("saved");
        MyUIManager.Instance.UI_TopTint.Message("connecting");
        PlayerLoop.Frame();
        Assert.Contains("\"saved\"", PlayerLoop.Screen());
        Assert.Contains("\"connecting\"", PlayerLoop.Screen());

        // Three seconds is past the toast's lifetime, while the banner has no timeout.
        PlayerLoop.Wait(3f);
        Assert.DoesNotContain("saved", PlayerLoop.Screen());
        Assert.Contains("\"connecting\"", PlayerLoop.Screen());

        MyUIManager.Instance.UI_TopTint.Close();
        // Close removes the banner at once, without waiting a frame.
        Assert.DoesNotContain("connecting", PlayerLoop.Screen());
    }

    [Fact]
    public void TheFatalMessageRunsItsRetryOnceAndHides()
    {
        int retries = 0;
        MyUIManager.Instance.UI_FatalMessage.Message("Gateway failed", "Retry", () => retries++);
        Assert.Contains("\"Retry\"", PlayerLoop.Screen());

        PlayerLoop.Execute("click UIFatalMessage/Button");
        // The second click finds the message hidden and does not run the retry again.
        PlayerLoop.Execute("click UIFatalMessage/Button");

        Assert.Equal(1, retries);
        Assert.DoesNotContain("Gateway failed", PlayerLoop.Screen());
    }

    [Fact]
    public void AScreenWithoutPrefabIsNotOpened()
    {
        // -1 matches no screen, so ShowUI returns null and the layer stays empty.
        Assert.Null(_control.ShowUI((UIConfig)(-1)));
        Assert.Equal(0, _control.CurrentLayer.NumUI);
    }

    [Fact]
    public void ANewLayerHidesTheOldOneUntilItsLastScreenCloses()
    {
        List<UILayer> changes = new List<UILayer>();
        // Records each layer the control switches to.
        _control.LayerChangeSignal.Connect(changes.Add);
        UILayer baseLayer = _control.CurrentLayer;
        UIMessageBox below = ShowBox("below");

        // The new layer becomes current, and showing a box into it hides the base layer's box.
        _control.CreateLayer();
        UILayer newLayer = _control.CurrentLayer;
        UIMessageBox above = ShowBox("above");

        Assert.NotSame(baseLayer, newLayer);
        Assert.False(below.IsActived);
        Assert.DoesNotContain("below", PlayerLoop.Screen());

        above.Close();
        PlayerLoop.Wait(0.5f);

        Assert.Same(baseLayer, _control.CurrentLayer);
        // Creating the layer and closing its last screen each send one signal, in that order.
        Assert.Equal(new[] { newLayer, baseLayer }, changes);
        Assert.True(below.IsActived);
        Assert.Contains("\"below\"", PlayerLoop.Screen());
    }

    [Fact]
    public void AFullScreenPanelHidesTheMainMenuUntilItCloses()
    {
        GameObject.Instantiate(Resources.Load("UI/UIMainMenu"));
        GameObject go = new GameObject("ui_Panel");
        // The object is inactive while the component is added, so the component's Awake waits
        // until SetActive(true).
        go.SetActive(false);
        UIPanelBase panel = go.AddComponent<UIPanelBase>();
        go.SetActive(true);
        // Added to the layer before Show; showing it as a full-screen panel hides the main menu.
        _control.CurrentLayer.Add(panel);
        panel.Show();
        Assert.False(MyUIManager.Instance.UI_MainMenu.gameObject.activeSelf);

        panel.Close();
        // After one frame the panel is gone from the layer and the menu shows again.
        PlayerLoop.Frame();

        Assert.Equal(0, _control.CurrentLayer.NumUI);
        Assert.True(MyUIManager.Instance.UI_MainMenu.gameObject.activeSelf);
    }

    /// <summary>
    /// The data for one grid cell: a single name.
    /// </summary>
    class NameData : IGridDataHolder
    {
        public string Name;
    }

    class NameItem : UIGridItem
    {
        public TextMesh Text;
        public tk2dUIItem UIItem;

        /// <summary>
        /// Needs UIItem to be set already; MakeGrid keeps the object inactive until it is.
        /// </summary>
        void Awake()
        {
            // Each click on the cell raises OnClick with this item, which reaches the grid's
            // OnItemClick as the click test shows.
            UIItem.OnClick += delegate() { OnClick(this); };
        }

        protected override void DoSetData(IGridDataHolder data)
        {
            // The label is the index, a colon and the name; Bob at index 1 shows 1:Bob.
            Text.text = Index + ":" + (data as NameData).Name;
        }
    }

    static GridLayout MakeGrid()
    {
        GameObject go = new GameObject("Grid");
        // Kept inactive so that NameItem's Awake runs only after Text and UIItem are assigned,
        // rather than subscribing to a null UIItem.
        go.SetActive(false);
        GridLayout grid = go.AddComponent<GridLayout>();
        GameObject template = new GameObject("Template");
        template.transform.parent = go.transform;
        NameItem item = template.AddComponent<NameItem>();
        item.Text = template.AddComponent<TextMesh>();
        item.UIItem = template.AddComponent<tk2dUIItem>();
        // The template cell is a child of the grid, and Column 2 lays the cells out two per row.
        grid.Template = item;
        grid.Column = 2;
        go.SetActive(true);
        return grid;
    }

    static List<IGridDataHolder> Names(params string[] names)
    {
        List<IGridDataHolder> list = new List<IGridDataHolder>();
        foreach (string name in names)
            list.Add(new NameData { Name = name });
        return list;
    }

    [Fact]
    public void AGridShowsOneItemPerDatumAndRaisesTheClickedItem()
    {
        GridLayout grid = MakeGrid();
        List<UIGridItem> clicked = new List<UIGridItem>();
        grid.OnItemClick += clicked.Add;

        grid.SetData(Names("Ann", "Bob", "Cid"));
        string screen = PlayerLoop.Screen("Grid");
        Assert.Contains("\"0:Ann\"", screen);
        Assert.Contains("\"1:Bob\"", screen);
        Assert.Contains("\"2:Cid\"", screen);
        // Three cells in two columns take two rows, and the grid must report an area of 200 by
        // 200.
        Assert.Equal(new Vector2(200f, 200f), grid.AreaSize);

        PlayerLoop.Execute("click Grid/Item1");
        // The click on the second cell passes that exact item to the handler.
        Assert.Equal(new[] { grid.Items[1] }, clicked);

        // New data replaces the old: a single Dan cell at index 0, with Bob gone.
        grid.SetData(Names("Dan"));
        PlayerLoop.Frame();
        screen = PlayerLoop.Screen("Grid");
        Assert.Contains("\"0:Dan\"", screen);
        Assert.DoesNotContain("Bob", screen);
        Assert.Single(grid.Items);
    }
}
