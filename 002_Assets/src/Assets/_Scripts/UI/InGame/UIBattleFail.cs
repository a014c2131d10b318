/*
 * Shows the battle-lost screen. On each enable it picks two different unlocked images at random,
 * loads their bundles, and fades both sprites in from transparent. Continue opens the loading UI
 * with scene 2.
 */
using System.Collections.Generic;
using Misc.Networking.Rpc;
using Misc.Networking.Rpc.Multiplicators;
using UnityEngine;

public class UIBattleFail : UIPanelBase
{
	/// <summary>
	/// A static list, so it is parsed once per run and shared by every instance. Each entry is a
	/// pair: the player level needed first, then the image id.
	/// </summary>
	private static List<int[]> _pool;
	
    public tk2dUIItem ButtonContinue;

    public SpriteRenderer Left;

    public SpriteRenderer Right;

	private string _leftUrl;

	private string _rightUrl;

	private int _leftId;

	private int _rightId;

	private BundleLoaderBase _loader = new BundleLoaderBase(){Connector = new HttpConnector()};

	private readonly List<int> _unlockedIds = new List<int>();

    protected override void _Awake()
    {
        base._Awake();
        ButtonContinue.OnClick += OnButtonClick;
    }

    private void OnButtonClick()
    {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading, (int)LayerDepth.NormalUI) as UILoading)
            .LoadScene(2);
    }

	protected override void _OnEnable()
	{
		base._OnEnable();
		LoadTexture();
	}
	
	private void Update()
	{
		if (Left.sprite != null)
		{
			if (Left.color.a < 1)
			{
				// Each frame moves the colour a deltaTime*2 share of the way toward opaque white,
				// and stops once alpha reaches 1.
				Left.color = Color.Lerp(Left.color, Color.white, Time.deltaTime * 2);
			}
		}
		if (Right.sprite != null)
		{
			if (Right.color.a < 1)
			{
				Right.color = Color.Lerp(Right.color, Color.white, Time.deltaTime * 2);
			}
		}
			
	}

	private void LoadTexture()
	{
		// Bundles from the previous showing are released before new ones are requested.
		_loader.UnloadAll(true);

		if (_pool == null)
		{
			_pool = LitJson.JsonMapper.ToObject<List<int[]>>(mySingleton<MyConfigManager>.Instance.GetGameConfig("battlefailedtint"));
		}
		_unlockedIds.Clear();
		// Example: with a pool of [[1,3],[10,5],[20,7]] and player level 12, the unlocked ids are
		// 3 and 5.
		foreach (var i in _pool)
		{
			if (i[0] <= mySingleton<PlayerInfo>.Instance.level)
			{
				_unlockedIds.Add(i[1]);	
			}	
		}

		var index = UnityEngine.Random.Range(0, _unlockedIds.Count);
			_leftId = _unlockedIds[index];
			_leftUrl = "textures/battlefailed/" + _leftId + ".unity3d";
			_leftUrl = NativePath.GetRealResPath(_leftUrl) + _leftUrl;
			// The left id is removed from the list before the second draw, so the right image is
			// always a different id.
			_unlockedIds.RemoveAt(index);
		index = UnityEngine.Random.Range(0, _unlockedIds.Count);
			_rightId = _unlockedIds[index];
			_rightUrl = "textures/battlefailed/" + _rightId + ".unity3d";
			_rightUrl = NativePath.GetRealResPath(_rightUrl) + _rightUrl;
		// Both images start fully transparent so that Update can fade them in.
		Right.color = Left.color = new Color(1f, 1f, 1f, 0f);
		_loader.Load(_leftUrl, OnBundleLoaded);
		_loader.Load(_rightUrl, OnBundleLoaded);
	}

	private void OnBundleLoaded(object result)
	{
		// Runs once per finished bundle. Each side is filled only when its own bundle has loaded
		// and it has no sprite yet, so the two callbacks can arrive in either order.
		if (_loader.HasLoaded(_leftUrl) && Left.sprite == null)
		{
			var mat = (Sprite)_loader.Get(_leftUrl).Load(_leftId.ToString(), typeof(Sprite));
            
			Left.sprite = mat;
		}
		if (_loader.HasLoaded(_rightUrl) && Right.sprite == null)
		{
			var mat = (Sprite)_loader.Get(_rightUrl).Load(_rightId.ToString(), typeof(Sprite));

			Right.sprite = mat;
		}
	}

	protected override void _OnDestroy()
    {
        base._OnDestroy();
        _loader.UnloadAll(true);
    }
}
