/*
 * Shop tile that Initial turns into a coin, diamond or package product, or into an entrance tile
 * that opens another shop page. Initial reads the image, title, amount and price from the static
 * data tables. It then calls SetDiscountState to pick the tag and discount caption, and last it
 * wires the button and background clicks. Product buttons go through BuyByMoney, which turns the
 * type and index into a payment call. Entrance buttons call ShopWindowView.Show instead. Awake
 * applies the platform scaling and alpha before any Initial call, and it hides the package UI.
 */
using UnityEngine;
using com.lantevan.shop;

public class GoodsItem : BaseMonoBehaviour
{
    public Sprite image;
    public TouchableObject bg;
    public Sprite icon;
    public GameObject grayBg;
    public TextureRegion[] iconTextures;
    public TextureRegion[] tagTextures;
    public NativeTextSprite title;
    public NativeTextSprite priceText;
    public NativeTextSprite costText;
    public TouchableObject button;
    public NativeTextSprite number;
    public GameObject packageUI;


    /// <summary>
    /// Package artwork indexed by package index in Initial, and slot 0 is reused as the entrance
    /// tile's image.
    /// </summary>
    public TextureRegion[] packageImages = new TextureRegion[4];

    public Sprite discountTag;
    public NativeTextSprite discountValue;
    public NativeTextSprite discountDes;

    public GameObject diamondBuy;
    public NativeTextSprite diamondBuyAmount;
    /// <summary>
    /// Position of the product inside its type's data table; it is set by Initial and drives the
    /// payment id, the discount tag and the entrance page.
    /// </summary>
    int _index;

    GoodsType _goodsType;

    float _price;
    int _amount;
    CostType _costType;

    /// <summary>
    /// Runs before Initial, so the tint, the scale values from AndroidActivityHelper and the hidden
    /// package UI apply to every tile, whatever it later becomes.
    /// </summary>
    void Awake()
    {
        var temp = costText.textMesh.Color;
        costText.textMesh.Color = new Color(temp.r, temp.g, temp.b, AndroidActivityHelper.buyTextAlpha);
        button.transform.localScale = new Vector3(AndroidActivityHelper.buyButtonScale, AndroidActivityHelper.buyButtonScale, 1);
        costText.transform.localScale = new Vector3(AndroidActivityHelper.buyTextScale,AndroidActivityHelper.buyTextScale,1);
        packageUI.SetActive(false);
    }


    /// <summary>
    /// Each goods type uses its own offset into the payment id range. For example, coins index 2
    /// pays id 6, diamonds index 2 pays id 3, and package index 3 pays id 11.
    /// </summary>
    void BuyByMoney()
    {
        DataAnalysis.ClickPay(_index);
        if (_goodsType == GoodsType.Coins)
        {
            IAPHelper.Pay(_index + 4);
        }
        else if (_goodsType == GoodsType.Diamonds)
        {
            IAPHelper.Pay(_index + 1);
        }
        else
        {
            // Packages with an index of 6 or more are bought with diamonds rather than money,
            // which matches the SetDiamondBuy(true) case in Initial.
            if (_index > 5)
            {
                IAPHelper.BuyWithDiamonds(_index);
            }
            else
            {
                IAPHelper.Pay(_index + 8);
            }
        }
    }

    /// <summary>
    /// Switches the price area between the money price (cost and button text) and the diamond
    /// amount, so exactly one of the two shows.
    /// </summary>
    public void SetDiamondBuy(bool isDiamondBuy)
    {
        costText.gameObject.SetActive(!isDiamondBuy);
        diamondBuy.SetActive(isDiamondBuy);
        priceText.gameObject.SetActive(!isDiamondBuy);
    }

    /// <summary>
    /// Starts by hiding the tag and clearing the caption, so a tile set up again does not keep a
    /// tag from its earlier setup.
    /// </summary>
    private void SetDiscountState()
    {
        discountTag.gameObject.SetActive(false);
        discountDes.gameObject.SetActive(false);
        discountDes.text = string.Empty;
        if (_goodsType == GoodsType.Coins || _goodsType == GoodsType.Diamonds)
        {
            // Only coin and diamond indices 5 and 2 get a visible tag; indices 3 and 4 get only a
            // caption, and 0 and 1 get neither.
            if (_index == 5)
            {
                discountDes.text = "仅需4折";
                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[0]);
                discountValue.text = "超值!";
            }
            else if (_index == 2)
            {
                discountDes.text = "仅需8折";
                discountTag.sprite.SetImageRegion(tagTextures[2]);
                discountTag.gameObject.SetActive(true);
                discountValue.text = "畅销!";
            }
            else if (_index == 0 || _index == 1)
            {
                discountDes.text = string.Empty;
            }
            else if (_index == 3)
            {
                discountDes.text = "仅需7折";
            }
            else if (_index == 4)
            {
                discountDes.text = "仅需6折";
            }
            // The caption object is shown only when one of the branches above gave it text.
            discountDes.gameObject.SetActive(!string.IsNullOrEmpty(discountDes.text));
        }
        if (_goodsType == GoodsType.Package)
        {
            // The package matching StarterPack's current index is tagged as recommended, and when
            // that index is -1 the tag falls back to package 3.
            if (_index == StarterPack.GetCurrentPackageIndex())
            {

                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[1]);
                discountValue.text = "推荐!";
            }
            else if (StarterPack.GetCurrentPackageIndex() == -1 && _index == 3)
            {
                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[1]);
                discountValue.text = "推荐!";
            }
        }
    }

    public int GetIndex()
    {
        return _index;
    }

    /// <summary>
    /// The costType and discount parameters are not read in this method. The first block fills
    /// type-specific art and data, the middle block sets the price display, and the switch wires
    /// the clicks and visibility.
    /// </summary>
    public void Initial(GoodsType type, int i, CostType costType = CostType.Money, float discount = 1f)
    {
        _goodsType = type;
        _index = i;
        if (type == GoodsType.Coins)
        {
            image.SetImageRegion(CommonTextureManager.GetGoodsImage(CommodityType.Coin, _index));
            icon.gameObject.SetActive(true);
            icon.SetImageRegion(iconTextures[0]);
            // Each row of the coin and gem tables holds the amount in column 0 and the price in
            // column 1. Packages set only _price, so _amount keeps its earlier value, but the
            // number label is hidden for packages.
            _amount = (int)ConstantData.coinsData[_index, 0];
            title.text = StaticData.textSettings.COINS_ITEM_NAMES[i];
            _price = ConstantData.coinsData[_index, 1];

        }
        else if (type == GoodsType.Diamonds)
        {
            image.SetImageRegion(CommonTextureManager.GetGoodsImage(CommodityType.Diamond, _index));
            icon.gameObject.SetActive(true);
            icon.SetImageRegion(iconTextures[1]);
            _amount = (int)ConstantData.gemsData[_index, 0];
            title.text = StaticData.textSettings.GEMS_ITEM_NAMES[i];
            _price = ConstantData.gemsData[_index, 1];
        }
        else if (type == GoodsType.Package)
        {
            image.SetImageRegion(packageImages[_index]);
            _price = ConstantData.packagePriceData[_index];
            title.text = StaticData.textSettings.Package_ITEM_NAMES[_index];
        }
        SetDiscountState();
        // Entrance tiles have no price, so they hide the cost text and show the grey background
        // instead.
        if (type != GoodsType.Entrance)
        {
            grayBg.SetActive(false);
            priceText.text = StaticData.textSettings.BUY_BUTTON;
            // The price is written with a currency character appended; diamondBuyAmount shows the
            // same value for diamond-priced packages.
            costText.text = _price + "元";
            costText.gameObject.SetActive(true);
            number.text = _amount.ToString();
            diamondBuyAmount.text = _price.ToString();
        }
        else
        {
            costText.gameObject.SetActive(false);
            grayBg.SetActive(true);
        }

        switch (type)
        {
            case GoodsType.Coins:
            case GoodsType.Diamonds:
                bg.isTouchAble = false;
                icon.gameObject.SetActive(true);
                number.gameObject.SetActive(true);
                button.SetClickEvent(() =>
                {
                    SoundManager.GetInstance().Play("button", 1f);
                    BuyByMoney();
                });
                break;
            case GoodsType.Package:
                bg.isTouchAble = false;
                icon.gameObject.SetActive(false);
                number.gameObject.SetActive(false);
                button.SetClickEvent(() =>
                {
                    SoundManager.GetInstance().Play("button", 1f);
                    BuyByMoney();
                });
                // Index 6 and above is the diamond-priced range, matching BuyByMoney.
                if (i >= 6)
                {
                    SetDiamondBuy(true);
                }
                else
                {
                    SetDiamondBuy(false);
                }

                break;
            case GoodsType.Entrance:
                icon.gameObject.SetActive(false);
                number.gameObject.SetActive(false);
                // Only entrance tiles make the whole background touchable; product tiles leave bg
                // untouchable, so the bg click set below acts only for entrances.
                bg.isTouchAble = true;
                priceText.text = StaticData.textSettings.BUY_BUTTON;
                // Entrance indices 0, 1 and 2 choose the page art and title here, and the same
                // index is cast to GoodsType to pick which shop page to open.
                if (_index == 2)
                {
                    title.text = "更多钻石";
                    image.SetImageRegion(CommonTextureManager.GetDiamondImage(4));
                }
                else if (_index == 1)
                {
                    title.text = "更多金币";
                    image.SetImageRegion(CommonTextureManager.GetCoinImage(5));
                }
                else
                {
                    title.text = "礼包";

                    image.SetImageRegion(packageImages[0]);
                }
                button.SetClickEvent(() =>
                {
                    SoundManager.GetInstance().Play("button", 1f);
                    ShopWindowView.GetInstance().Show((GoodsType)_index);
                });
                break;
        }
        // This is registered for every type, but it fires only where bg.isTouchAble was set true
        // above, which is the Entrance case.
        bg.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            ShopWindowView.GetInstance().Show((GoodsType)_index);

        });
    }

}
