/*
 * Builds a horizontal skin shop in code and checks the builder, swiping, loading of saved data,
 * buying, upgrading, selecting and the display parts against the strings SaveManager stores. Build
 * lays out three items and every shop value and runs BuildHorizontalShop. Open then sets the start
 * index, plays and calls Initialise, and Show moves the container to an item's position and runs a
 * frame so the shop picks that item. Saved shop data holds one digit per skin: the assertions read
 * 2 as selected, 1 as unlocked and 0 as locked, and a parallel string holds the upgrade levels.
 */
using System.Linq;
using PlatformIntegration;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    UIShopValues values;
    UIShopLogic logic;
    HorizontalMovingPlayer player;
    SkinManager skins;
    Text coinText;
    /// <summary>
    /// One sprite is shared by every item and display part, so a locked state can be checked by
    /// sprite name.
    /// </summary>
    readonly Sprite locked = NewSprite("locked");

    /// <summary>
    /// Sound component on an object whose AudioSource holds a one-second clip, so a test can tell
    /// which sound played by checking that source.
    /// </summary>
    static SoundClip Clip()
    {
        AudioSource source = Make<AudioSource>();
        source.clip = AudioClip.Create("clip", 44100, 1, 44100, false);
        return source.gameObject.AddComponent<SoundClip>();
    }

    /// <summary>
    /// Three skins, listed out of id order, priced 40 an id; the shop is built in the editor, where
    /// the builder runs, and upgrades the player.
    /// </summary>
    UIShopBuilder Build()
    {
        GameObject shop = new GameObject("Shop");
        shop.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
        values = shop.AddComponent<UIShopValues>();
        values.shopData = new GameObject("Items").transform;
        // The items are listed 2, 0, 1, so the build must sort them. Their prices come out as 0,
        // 40 and 80.
        foreach (int id in new[] { 2, 0, 1 })
        {
            GameObject itemObject = new GameObject("Item");
            itemObject.AddComponent<RectTransform>().SetParent(values.shopData);
            UIShopItem item = itemObject.AddComponent<UIShopItem>();
            item.skinId = id;
            item.skinPrice = 40 * id;
            item.shopSprite = NewSprite("skin" + id);
            item.lockedSprite = locked;
        }
        GameObject prefab = new GameObject("Element");
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<UIShopPrefab>().skinImage = prefab.AddComponent<Image>();
        values.contentPrefab = prefab;
        // With 300 between elements, the three items sit at x -300, 0 and 300, and the container
        // is checked to be 1000 wide.
        values.spaceBetweenElements = 300f;
        values.elementScale = Vector3.one;
        values.maxScale = 1.5f;
        values.scaleZone = 150f;
        // Two upgrade prices cover the steps from level 0 to 1 and from 1 to 2, and there is one
        // upgrade value for each level from 0 to 2. The tests read the player's holdTime as the
        // value for the selected skin's level.
        values.upgradePrices = new[] { 10, 20 };
        values.upgradeValue = new[] { 1f, 2f, 3f };
        player = Make<HorizontalMovingPlayer>();
        player.shadow = new GameObject("Shadow").transform;
        values.upgradeTarget = player.gameObject;
        values.uiManager = Make<UIManager>();
        coinText = Make<Text>();
        // The only coin text, checked after a purchase to show the new balance.
        values.uiManager.values.Add(new UIValue { valueTexts = new System.Collections.Generic.List<Text> { coinText } });
        skins = Make<SkinManager>();
        for (int i = 0; i < 3; i++) skins.skins.Add(new GameObject("Skin" + i));
        values.skinManager = skins;
        values.shopParticle = Make<ParticleSystem>();
        values.buyClip = Clip();
        values.upgradeClip = Clip();
        values.refuseClip = Clip();
        UIShopBuilder builder = shop.AddComponent<UIShopBuilder>();
        builder.shopValues = values;
        // Built as in the editor, before play. UIShopLogic is among the components the build adds.
        builder.BuildHorizontalShop();
        logic = shop.GetComponent<UIShopLogic>();
        return builder;
    }

    /// <summary>Plays the scene with the shop opened on that index, as its panel's event loads it.</summary>
    void Open(int index = 0)
    {
        values.currentIndex = index;
        Play();
        logic.Initialise();
        Frames(1);
    }

    void Show(int index)
    {
        // Index 0 is centred at 300, index 1 at 0 and index 2 at -300, matching the element
        // positions.
        values.container.anchoredPosition = new Vector2(300 - 300 * index, 0);
        Frames(1);
    }

    /// <summary>
    /// Sets up one social achievement with a target of 1, so Reported shows whether the unlock
    /// count was posted.
    /// </summary>
    static PlatformData Social()
    {
        PlatformData data = ScriptableObject.CreateInstance<PlatformData>();
        data.enableSocial = true;
        PlatformAchievements one = ScriptableObject.CreateInstance<PlatformAchievements>();
        one.identifier = "one unlocked";
        one.targetValue = 1;
        data.achievements = new[] { one };
        Make<PlatformManager>().platformData = data;
        return data;
    }

    [Fact]
    public void Building_adds_the_scroll_parts_and_an_element_per_item_sorted_and_centred_and_RemoveShop_takes_them_away()
    {
        UIShopBuilder builder = Build();
        GameObject shop = builder.gameObject;
        // The build records six added components, and the container named Movable holds the
        // elements sorted by id.
        Assert.Equal(6, values.addedComponents.Count);
        Assert.NotNull(shop.GetComponent<ScrollRect>());
        Assert.NotNull(shop.GetComponent<Mask>());
        Assert.NotNull(shop.GetComponent<UIShopMovement>());
        Assert.Equal("Movable", values.container.name);
        Assert.Equal(new[] { 0, 1, 2 }, values.shopImages.Select(s => s.skinID));
        Assert.Equal(new[] { 0, 40, 80 }, values.shopImages.Select(s => s.price));
        Assert.Equal(new[] { -300f, 0f, 300f }, values.shopImages.Select(s => s.rectTransform.anchoredPosition.x));
        Assert.Equal(1000f, values.container.sizeDelta.x);
        // Starting at 300 puts element 0, which sits at -300, in the centre.
        Assert.Equal(300f, values.container.anchoredPosition.x);

        // Building again must not duplicate anything: there is still one ScrollRect. Four prefab
        // components means the three elements plus the prefab itself, and the prefab is all that
        // remains after RemoveShop.
        builder.BuildHorizontalShop();
        Assert.Single(Object.FindObjectsOfType<ScrollRect>());
        Assert.Equal(4, Object.FindObjectsOfType<UIShopPrefab>().Length);
        builder.RemoveShop();
        Assert.Null(shop.GetComponent<ScrollRect>());
        Assert.Null(shop.GetComponent<UIShopLogic>());
        Assert.Single(Object.FindObjectsOfType<UIShopPrefab>());
    }

    [Fact]
    public void Swiping_moves_the_container_settles_on_the_nearest_item_and_grows_the_centred_one()
    {
        Build();
        Open();
        Assert.Equal(300f, values.container.anchoredPosition.x);
        Assert.Equal(1.5f, values.shopImages[0].rectTransform.localScale.x);

        // A drag of -200 moves the container from 300 to 100, which is nearer index 1 at 0 than
        // index 0 at 300. Within 21 frames it settles there, growing that element to maxScale 1.5
        // and shrinking the first to 1.
        Engine.Drag(values.gameObject, Dt, Vector2.zero, new Vector2(-200, 0));
        Assert.Equal(100f, values.container.anchoredPosition.x);
        Frames(21);
        Assert.Equal(0f, values.container.anchoredPosition.x);
        Assert.Equal(1, values.currentIndex);
        Assert.Equal(1.5f, values.shopImages[1].rectTransform.localScale.x);
        Assert.Equal(1f, values.shopImages[0].rectTransform.localScale.x);

        // A drag far past the end stops at -300, the last item.
        Engine.Drag(values.gameObject, Dt, Vector2.zero, new Vector2(-900, 0));
        Assert.Equal(-300f, values.container.anchoredPosition.x);
    }

    [Fact]
    public void Loading_pads_the_saved_data_selects_skin_0_shows_the_lock_and_upgrades_the_player()
    {
        Build();
        Open();
        // With nothing saved, the data is padded to one digit per skin with skin 0 selected, and
        // holdTime takes upgradeValue[0] for level 0.
        Assert.Equal("200", SaveManager.ShopData);
        Assert.Equal("000", SaveManager.ShopDataUpgrade);
        Assert.Equal(new[] { "skin0", "locked", "locked" }, values.shopImages.Select(s => s.skinImage.sprite.name));
        Assert.Equal(1f, player.holdTime);
    }

    [Theory]
    [InlineData("0120", "0120", "200", "000", 1f)]
    [InlineData("02", "12", "020", "120", 3f)]
    public void Saved_data_longer_than_the_skins_is_rebuilt_and_shorter_is_padded(string shop, string upgrades, string expectedShop, string expectedUpgrades, float hold)
    {
        SaveManager.ShopData = shop;
        SaveManager.ShopDataUpgrade = upgrades;
        Build();
        Open();
        Assert.Equal(expectedShop, SaveManager.ShopData);
        Assert.Equal(expectedUpgrades, SaveManager.ShopDataUpgrade);
        Assert.Equal(hold, player.holdTime);
    }

    [Fact]
    public void Buying_takes_the_price_unlocks_and_saves_the_skin_and_posts_the_unlock_count_or_refuses()
    {
        SaveManager.Coins = 100;
        Build();
        Social();
        // Skin 1 costs 40, so 100 coins become 60. Its digit turns from 0 to 1, its own sprite
        // replaces the lock, and one unlock reaches the achievement's target.
        Open(1);
        logic.BuySelectedSkin();
        Assert.Equal(60, SaveManager.Coins);
        Assert.Equal("60", coinText.text);
        Assert.Equal("210", SaveManager.ShopData);
        Assert.Equal("skin1", values.shopImages[1].skinImage.sprite.name);
        Assert.True(values.shopParticle.isPlaying);
        Assert.True(values.buyClip.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "one unlocked" }, Reported());

        // Skin 2 costs 80, more than the 60 left, so nothing changes and the refuse sound plays.
        Show(2);
        logic.BuySelectedSkin();
        Assert.Equal(60, SaveManager.Coins);
        Assert.Equal("210", SaveManager.ShopData);
        Assert.True(values.refuseClip.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Upgrading_takes_the_levels_price_and_raises_the_shown_skins_level_up_to_maxUpgrades_or_refuses()
    {
        SaveManager.Coins = 35;
        Build();
        UIShopUpgradeButton button = Make<UIShopUpgradeButton>();
        button.values = values;
        button.shopLogic = logic;
        button.maxUpgrades = 2;
        button.image = Make<Image>();
        button.maxedSprite = NewSprite("maxed");
        Open(1);
        // Skin 1 is at level 0. The first step costs upgradePrices[0], which is 10, and the second
        // costs 20, leaving 35 - 10 - 20 = 5. At maxUpgrades 2 the button shows the maxed sprite
        // after a frame, and a third call changes nothing.
        button.UpgradeSelected();
        Assert.Equal(25, SaveManager.Coins);
        Assert.Equal("010", SaveManager.ShopDataUpgrade);
        Assert.True(values.upgradeClip.GetComponent<AudioSource>().isPlaying);
        button.UpgradeSelected();
        Frames(1);
        Assert.Equal(5, SaveManager.Coins);
        Assert.Equal("020", SaveManager.ShopDataUpgrade);
        Assert.Equal("maxed", button.image.sprite.name);
        button.UpgradeSelected();
        Assert.Equal("020", SaveManager.ShopDataUpgrade);

        // On skin 2 the upgrade is refused and the coins stay untouched.
        Show(2);
        button.UpgradeSelected();
        Assert.Equal(5, SaveManager.Coins);
        Assert.True(values.refuseClip.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Selecting_an_unlocked_skin_saves_it_shows_it_upgrades_the_player_and_posts_the_count_and_a_locked_one_is_ignored()
    {
        SaveManager.ShopData = "210";
        SaveManager.ShopDataUpgrade = "010";
        Build();
        Social();
        Open(1);
        // Selecting unlocked skin 1 turns its digit to 2 and drops skin 0 back to 1. Only the
        // second skin object is activated, and holdTime becomes upgradeValue[1], which is 2, for
        // its saved level 1.
        logic.SelectSkin();
        Assert.Equal("120", SaveManager.ShopData);
        Assert.Equal(new[] { false, true, false }, skins.skins.Select(s => s.activeSelf));
        Assert.Equal(2f, player.holdTime);
        Assert.Equal(new[] { "one unlocked" }, Reported());

        // Skin 2 is still locked, so selecting it leaves the data alone.
        Show(2);
        logic.SelectSkin();
        Assert.Equal("120", SaveManager.ShopData);
    }

    [Fact]
    public void Shop_display_shows_lock_price_maxed_and_indicator_and_the_button_fires_by_lock()
    {
        // Skin 0 is saved at level 2, beyond both upgrade prices, while skin 1 is still at level
        // 0.
        SaveManager.ShopDataUpgrade = "200";
        Build();
        UIShopButton button = Make<UIShopButton>();
        button.values = values;
        button.buttonImage = Make<Image>();
        button.unlockedSprite = NewSprite("open");
        button.lockedSprite = locked;
        string fired = "";
        button.lockedEvents.AddListener(() => fired += "buy ");
        button.unlockedEvents.AddListener(() => fired += "equip ");
        UIShopLabel price = Make<UIShopLabel>(), upgradePrice = Make<UIShopLabel>();
        price.values = upgradePrice.values = values;
        price.label = Make<Text>();
        upgradePrice.label = Make<Text>();
        upgradePrice.type = UIShopLabel.LabelType.UpgradePrice;
        UIShopUpgradeIndicator indicator = Make<UIShopUpgradeIndicator>();
        indicator.values = values;
        indicator.image = Make<Image>();
        indicator.unlockedSprite = NewSprite("lit");
        indicator.lockedSprite = locked;
        // The indicator lights from level 1, so it is lit for skin 0 and locked for skin 1.
        indicator.unlockAfter = 1;
        Open();
        button.TriggerButton();
        // On owned, fully upgraded skin 0, the button shows the open sprite, both price labels are
        // empty and the indicator is lit. The button fires the unlocked events.
        Assert.Equal(new[] { "open", "", "", "lit" }, new[] { button.buttonImage.sprite.name, price.label.text, upgradePrice.label.text, indicator.image.sprite.name });

        Show(1);
        button.TriggerButton();
        // On locked skin 1, the labels show its price of 40 and its first upgrade price of 10, and
        // the button fires the locked events. So the events run in the order equip, then buy.
        Assert.Equal(new[] { "locked", "40", "10", "locked" }, new[] { button.buttonImage.sprite.name, price.label.text, upgradePrice.label.text, indicator.image.sprite.name });
        Assert.Equal("equip buy ", fired);
    }
}
