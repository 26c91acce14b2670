/*
 * Shop window, kept as one instance that survives scene loads. It holds four lists: an entrance
 * list of tiles that link to the other pages, plus the coin, gem and package lists. GetInstance
 * instantiates the prefab and calls Initial once to build every list of GoodsItem tiles. Show
 * opens one list by GoodsType, after checking for a repeat request and for the Home scene. Bought
 * packages leave the package list through RefreshPackage, and the container's removal callback
 * then destroys them.
 */
using UnityEngine;
using com.lantevan.shop;
using System.Collections.Generic;

public class ShopWindowView : MonoBehaviour
{
    public NativeTextSprite title;
    public GameObject goodsItemPrefab;
    public GameObject offwall;


    /// <summary>
    /// Not filled anywhere here; the tiles built by InitBuyItem are kept in _items.
    /// </summary>
    List<GoodsItem> gemsItems;

    public UILandscapeList buyList;
    public UILandscapeList gemsList;
    public UILandscapeList coinsList;
    public UILandscapeList packageList;
    /// <summary>
    /// The page last shown, compared in Show to ignore a repeat request while the shop is open.
    /// </summary>
    private GoodsType _showType = GoodsType.Entrance;
    public static bool isActive;

    List<GoodsItem> _items = new List<GoodsItem>();

    private System.Action _eventOnHide;

    private static ShopWindowView _instance = null;


    /// <summary>
    /// Runs during Instantiate in GetInstance, so _instance is already set when Initial is called.
    /// </summary>
    void Awake()
    {
        title.text = StaticData.textSettings.SHOP;
        gameObject.transform.position = new Vector3(0, 0, -250f);
        _instance = this;

        DontDestroyOnLoad(gameObject);

        CommonUIControler.eventOnRefreshPackage += RefreshPackage;

        // Items removed from the entrance or package container are destroyed here rather than left
        // in the scene.
        buyList.container.delegateOnChildRemoved += RemoveChild;
        packageList.container.delegateOnChildRemoved += RemoveChild;
    }

    void RemoveChild(GameObject child)
    {
        Destroy(child);
    }

    void OnEnable()
    {
    }

    public static ShopWindowView GetInstance()
    {
        if (_instance == null)
        {
            _instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/ShopWindow", typeof(GameObject))) as GameObject).GetComponent<ShopWindowView>();
            _instance.Initial();
        }
        return _instance;
    }

    /// <summary>
    /// Unsubscribes from the static refresh event so the destroyed window is not called back.
    /// </summary>
    void OnDestroy()
    {
        CommonUIControler.eventOnRefreshPackage -= RefreshPackage;

        try
        {
            packageList.container.delegateOnChildRemoved -= RemoveChild;
            buyList.container.delegateOnChildRemoved -= RemoveChild;
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// Builds all four lists once; Show only toggles and animates them.
    /// </summary>
    void Initial()
    {
        InitCoinsItem();
        InitGems();
        InitPackageItem();
        InitBuyItem();
    }

    /// <summary>
    /// Five entrance tiles, spaced 290 apart from x -450: a diamond product, a coin product, and
    /// links to the pages for indices 0, 2 and 1.
    /// </summary>
    void InitBuyItem()
    {
        int count = 5;
        for (int i = 0; i < count; ++i)
        {
            var item = (Instantiate(goodsItemPrefab) as GameObject).GetComponent<GoodsItem>();
            item.transform.parent = buyList.container.transform;
            item.transform.localPosition = new Vector3(-450 + 290 * i, 45, 0);
            buyList.container.AddItem(item.gameObject);
            _items.Add(item);
            
        }
		int index = StarterPack.GetCurrentPackageIndex ();
		{
			_items [0].Initial (GoodsType.Diamonds, 2, CostType.Money, 1f);
			_items [1].Initial (GoodsType.Coins, 2, CostType.Money, 1f);
			_items [2].Initial (GoodsType.Entrance, 0, CostType.Money, 1f);
			_items [3].Initial (GoodsType.Entrance, 2, CostType.Money, 1f);
			_items [4].Initial (GoodsType.Entrance, 1, CostType.Money, 1f);

			
		}
    }


	/// <summary>
	/// Removes only the first package tile whose index matches; the removal callback then destroys
	/// it.
	/// </summary>
	private void RefreshPackage(int index)
	{
		for (int i = 0; i < packageList.container.Count; i++)
		{
			if (packageList.container[i].GetComponent<GoodsItem>().GetIndex() == index)
			{
				packageList.container.RemoveItem(packageList.container[i]);
				break;
			}
		}

	}


    void InitCoinsItem()
    {
        for (int i = 0; i < 3; ++i)
        {
            var item = (Instantiate(goodsItemPrefab) as GameObject).GetComponent<GoodsItem>();
            item.transform.parent = coinsList.container.transform;
            item.transform.localPosition = new Vector3(-450 + 290 * i, 45, 0);
            coinsList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Coins, i);
        }
    }

    /// <summary>
    /// Only packages with a 0 flag in buyPackage get a tile. The separate counter packs them to the
    /// left, so if package 1 is bought, package 2 takes the second slot at x -160.
    /// </summary>
    void InitPackageItem()
    {
		int index = 0;
		for (int i = 0; i < 9; i++)
        {

			if(!PlayerPrefControler.buyPackage.Contains(i))
        	{
            	PlayerPrefControler.buyPackage.Add(0);
        	}

			if(PlayerPrefControler.buyPackage[i] == 0)
			{
	            var item = (Instantiate(goodsItemPrefab) as GameObject).GetComponent<GoodsItem>();
	            item.transform.parent = packageList.container.transform;
				item.transform.localPosition = new Vector3(-450 + 290 * index, 45, 0);
	            packageList.container.AddItem(item.gameObject);
	            item.Initial(GoodsType.Package, i);
				index++ ;
			}
        }

    }

    void InitGems()
    {
        for (int i = 0; i < 3; ++i)
        {
            var item = (Instantiate(goodsItemPrefab) as GameObject).GetComponent<GoodsItem>();
            item.transform.parent = gemsList.container.transform;
            item.transform.localPosition = new Vector3(-450 + 290 * i, 35, 0);
            gemsList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Diamonds, i);
        }
    }

    /// <summary>
    /// The default type opens the entrance page and plays the shop sound; any other type opens a
    /// sub-page state.
    /// </summary>
    public void Show(GoodsType type = GoodsType.Entrance, System.Action eventOnHide = null)
    {
        if (HomeUIController.homeState == UIViewState.Shop || HomeUIController.homeState == UIViewState.ShopSecond)
        {
            //If buy same things, do nothing !
            if (type == _showType)
            {
                return;
            }
        }

        // Outside the Home scene this loads Home and returns without opening the shop.
        if (LoadingView.currentScene != SceneType.Home)
        {
            LoadingView.LoadLevelAsync(SceneType.Home);
            return;
        }

        if (type == GoodsType.Entrance)
        {
            SoundManager.GetInstance().Play("shop", 1f);
            HomeUIController.homeState = UIViewState.Shop;
        }
        else
        {
            HomeUIController.homeState = UIViewState.ShopSecond;
        }

        gameObject.SetActive(true);

        _showType = type;

        isActive = true;

        _eventOnHide = eventOnHide;

        // All lists are hidden first, so only the requested one is visible after the branch below.
        buyList.gameObject.SetActive(false);
        coinsList.gameObject.SetActive(false);
        packageList.gameObject.SetActive(false);
        gemsList.gameObject.SetActive(false);

        if (type == GoodsType.Entrance)
        {
            buyList.gameObject.SetActive(true);
            for (int i = 0; i < buyList.container.Count; i++)
            {
                // The tiles slide in from 1280 units to the right over half a second.
                iTween.MoveFrom(buyList.container[i], this.transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
        else if (type == GoodsType.Coins)
        {
            coinsList.gameObject.SetActive(true);
            for (int i = 0; i < coinsList.container.Count; i++)
            {
                iTween.MoveFrom(coinsList.container[i], this.transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }

        else if (type == GoodsType.Diamonds)
        {
            gemsList.gameObject.SetActive(true);
            for (int i = 0; i < gemsList.container.Count; i++)
            {
                iTween.MoveFrom(gemsList.container[i], this.transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
        else if (type == GoodsType.Package)
        {
            packageList.gameObject.SetActive(true);
            for (int i = 0; i < packageList.container.Count; i++)
            {
                iTween.MoveFrom(packageList.container[i], this.transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
    }

    /// <summary>
    /// The hide callback runs once and is then cleared, so a later Show without a callback does not
    /// call it again.
    /// </summary>
    public void Hide()
    {
        isActive = false;
        gameObject.SetActive(false);
        if (_eventOnHide != null)
        {
            _eventOnHide();
        }
        _eventOnHide = null;
    }
}
