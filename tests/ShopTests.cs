/*
 * Builds the main menu from bare objects and checks the character shop, purchases, the trial run
 * and the per-character upgrades. ShopKit.Fill gives a component children for its empty public
 * fields. Basics adds the sound, coin and purchase objects. PaidStore, once opened, sends each
 * store purchase straight to processing. Each test registers a scene builder, loads MainMenu with
 * ShopKit.Load, clicks buttons, and reads the results from PlayerPrefs and from which built
 * objects are active.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Main-menu parts for the shop and store tests, and a store that pays.</summary>
static class ShopKit
{
    public static void Load()
    {
        // Callers use objects made by the scene builder as soon as this returns, so the load plus
        // one step must be enough to build the scene.
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
    }

    public static GameObject Make(string name, Transform parent = null, params Type[] types)
    {
        return Level.Make(name, Vector3.zero, parent, types);
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    public static T[] Many<T>(int n, Func<int, T> make)
    {
        return Enumerable.Range(0, n).Select(make).ToArray();
    }

    /// <summary>Gives unset object and UI fields of c new children.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        // Only public instance fields that are still null get filled, so anything set before the
        // call is kept. GameObject gets one child named after the field. GameObject[] gets five
        // children, field0 to field4. A Graphic or Slider type gets a child carrying that
        // component. Fields of other types stay null.
        foreach (FieldInfo f in c.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(c) is null))
        {
            Type t = f.FieldType;
            if (t == typeof(GameObject))
                f.SetValue(c, Make(f.Name, c.transform));
            else if (t == typeof(GameObject[]))
                f.SetValue(c, Many(5, i => Make(f.Name + i, c.transform)));
            else if (typeof(Graphic).IsAssignableFrom(t) || t == typeof(Slider))
                f.SetValue(c, Make(f.Name, c.transform, t).GetComponent(t));
        }
        // Returning c allows chaining, as in Fill(Add<TotalCoins>(...)).
        return c;
    }

    public static void Basics()
    {
        GameObject go = new GameObject("SoundController");
        SoundController s = go.AddComponent<SoundController>();
        // Each call of a adds a new AudioSource to the same object.
        Func<AudioSource> a = go.AddComponent<AudioSource>;
        s.audioSources = new[] { a(), a() };
        s.ClipsName = Level.Sounds;
        // The clips are empty AudioClips named after Level.Sounds in order, so ClipsName and Clips
        // have the same length and line up by index.
        s.Clips = Array.ConvertAll(Level.Sounds, n => new AudioClip { name = n });
        // The chained assignment calls a only once, so all six music fields share one source.
        s.homeScreen = s.musicBackground = s.mainMenu = s.ShowBoss = s.completeGame = s.doublekill = a();
        Fill(Add<TotalCoins>("TotalCoins"));
        Add<Purchaser>("Purchaser");
    }

    /// <summary>Completes every purchase, and a restore brings back the given product.</summary>
    public class PaidStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        string restored;

        /// <summary>
        /// There is one consumable product for each const field of Purchaser, and the constant's
        /// value is its id. Any id Purchaser declares can therefore be bought or restored.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection(typeof(Purchaser).GetFields().Where(f => f.IsLiteral)
            .Select(f => new Product(new ProductDefinition((string)f.GetValue(null), ProductType.Consumable), true)).ToArray());

        /// <summary>
        /// No payment step and no failure path: the product goes directly to ProcessPurchase, which
        /// runs before InitiatePurchase returns.
        /// </summary>
        public void InitiatePurchase(Product product) => Purchaser.m_Instance.ProcessPurchase(new PurchaseEventArgs(product));

        /// <summary>
        /// The cast works only for interfaces this class implements; asking for any other extension
        /// throws InvalidCastException.
        /// </summary>
        public T GetExtension<T>() => (T)(object)this;

        public void RestoreTransactions(Action<bool> callback)
        {
            // With no restored id, the restore buys nothing and still reports success.
            if (restored != null)
                InitiatePurchase(products.WithID(restored));
            callback(true);
        }

        public static void Open(string restored = null)
        {
            PaidStore store = new PaidStore { restored = restored };
            // The same object is passed as both controller and extension provider. Purchases made
            // before this call have no store, and the tests expect them to save nothing.
            Purchaser.m_Instance.OnInitialized(store, store);
        }
    }
}

/// <summary>The character shop, its purchases, the trial run and the upgrades.</summary>
[Collection("Engine")]
public class ShopTests
{
    /// <summary>
    /// Build sets these on every MainMenu load.
    /// </summary>
    MainMenu menu;
    ShopMenu shop;
    BuyPlayer buy;
    ChangeIcon icon;

    public ShopTests()
    {
        Engine.Reset();
        // eventchange is static and decides which carousel position the shop opens on, so each
        // test starts from None.
        ChangeScenesEvent.eventchange = EventChange.None;
        Engine.RegisterScene("MainMenu", Build);
    }

    void Build()
    {
        ShopKit.Basics();
        menu = ShopKit.Add<MainMenu>("MainMenu");
        menu.shopMenu = ShopKit.Make("Shop");
        // shopMenu is set first so Fill leaves it alone. Fill then creates maplevel,
        // ButtonMainMenu and the rest, which the shop is wired to below.
        ShopKit.Fill(menu);
        LoadingSceneEffect fade = ShopKit.Add<LoadingSceneEffect>("Fade");
        fade.gameObject.AddComponent<Image>();
        fade.fadeSpeed = 1f;
        fade.objCallEvent = ShopKit.Make("Events", null, typeof(ManageEventCallMainMenu));
        fade.objCallEvent.GetComponent<ManageEventCallMainMenu>().mainMenu = menu;
        ShopKit.Fill(fade);
        icon = ShopKit.Add<ChangeIcon>("Icon");
        icon.gameObject.AddComponent<Image>();
        icon.player = ShopKit.Make("MenuPlayer", null, typeof(SpriteRenderer));
        icon.icon = ShopKit.Many(5, i => new Sprite());
        icon.ListPlayer = ShopKit.Many(4, i => new Sprite());
        Transform s = menu.shopMenu.transform;
        shop = menu.shopMenu.AddComponent<ShopMenu>();
        shop.StorePlayer = ShopKit.Many(5, i => ShopKit.Make("Panel" + i, s));
        shop.sliderMenu = ShopKit.Add<SliderMenu>("Slider", s);
        shop.sliderMenu.content = ShopKit.Make("Content", s).transform;
        // Buttons sit at x 0, 2, 4, 6 and 8 inside the content, so the content's x tells which one
        // is centred.
        shop.sliderMenu.buttons = ShopKit.Many(5, i => Level.Make("Button" + i, new Vector3(2 * i, 0, 0), shop.sliderMenu.content).transform);
        shop.levelsMap = menu.maplevel;
        shop.buttonMainMenu = menu.ButtonMainMenu;
        ShopKit.Fill(shop);
        buy = ShopKit.Add<BuyPlayer>("BuyPlayer", s);
        buy.changeicon = icon;
        ShopKit.Fill(buy);
        // The shop starts hidden, so only the menu's ShopPlayer click can show it.
        menu.shopMenu.SetActive(false);
    }

    void Open()
    {
        ShopKit.Load();
        // The step after the click lets the shop run its own setup before anything is asserted.
        menu.OnButtonClick("ShopPlayer");
        Engine.Step();
    }

    /// <summary>Loads a menu holding the upgrade panel of type, with its gold prompt.</summary>
    static dynamic Upgrades(Type type)
    {
        // up is assigned inside the builder, so the value returned is the component built by this
        // load. Returning dynamic lets tests call ClickShopPlayer1 and read fields on any of the
        // four ShopPlayer types.
        MonoBehaviour up = null;
        Engine.RegisterScene("MainMenu", () =>
        {
            ShopKit.Basics();
            up = ShopKit.Fill((MonoBehaviour)ShopKit.Make("Upgrades", null, type).GetComponent(type));
            GameObject prompt = (GameObject)type.GetField("getMoreGold").GetValue(up);
            prompt.AddComponent<NotEnoughGold>().buyCoin = ShopKit.Make("BuyCoin");
        });
        ShopKit.Load();
        return up;
    }

    /// <summary>After an Update scene change the carousel shows the last pick, else the saved one.</summary>
    [Theory]
    [InlineData(EventChange.None, -6f)]
    [InlineData(EventChange.Update, -2f)]
    public void ShopOpensOnTheCharacterAndShowsThePickedPanel(EventChange change, float x)
    {
        // The saved pick is 3 and the last pick is 1. With None the content sits at -6, the
        // negative of button 3's x (2 * 3). With Update it sits at -2, for button 1.
        PlayerPrefs.SetInt("isSelecedPlayer", 3);
        ShopMenu.indexPlayer = 1;
        ChangeScenesEvent.eventchange = change;
        Open();
        Assert.False(menu.maplevel.activeSelf || menu.ButtonMainMenu.activeSelf);
        Assert.Equal(x, shop.sliderMenu.content.localPosition.x);
        // Player4 shows only panel 3 plus the Trial button; Player1 hides Trial.
        shop.clickButton("Player4");
        Assert.Equal(new[] { false, false, false, true, false }, shop.StorePlayer.Select(p => p.activeSelf));
        Assert.True(shop.Trial.activeSelf);
        shop.clickButton("Player1");
        Assert.False(shop.Trial.activeSelf);
        menu.OnButtonClick("Play");
        Assert.False(shop.gameObject.activeSelf);
        Assert.True(menu.maplevel.activeSelf && menu.ButtonMainMenu.activeSelf);
    }

    [Theory]
    [InlineData("SellectButtonMore", 0, "buttonSellect", 4)]
    [InlineData("SellectButton1", 2, "buttonSellect1", 1)]
    [InlineData("SellectButton3", 4, "buttonSellect3", 3)]
    public void SelectingSavesTheCharacterMarksItAndChangesTheIcon(string button, int index, string marked, int sprite)
    {
        PlayerPrefs.SetInt("isSelecedPlayer", 1);
        Open();
        // Each case maps a button to the saved index, the marker it hides and the icon sprite. For
        // example, SellectButton1 saves 2, hides buttonSellect1 and shows icon[1]. buttonSellect0
        // shows in every case.
        buy._BuyPlayer(button);
        Assert.Equal(index, PlayerPrefs.GetInt("isSelecedPlayer"));
        Assert.False(((GameObject)typeof(BuyPlayer).GetField(marked).GetValue(buy)).activeSelf);
        Assert.True(buy.buttonSellect0.activeSelf);
        Assert.Same(icon.icon[sprite], icon.GetComponent<Image>().sprite);
    }

    /// <summary>A bought character stays bought when the menu is loaded again.</summary>
    [Theory]
    [InlineData(4000, true)]
    [InlineData(3999, false)]
    public void BuyingWithCoinsUnlocksOrAsksForGold(int coins, bool enough)
    {
        // The price is 4000: 4000 coins drop to 0 and unlock the character, while 3999 stay
        // untouched and the gold prompt shows. The second Open reloads the scene, so the unlock
        // has to come from saved state.
        PlayerPrefs.SetInt("TotalCoins", coins);
        Open();
        buy._BuyPlayer("BuyPlayer1");
        Assert.Equal(enough ? 0 : coins, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(enough, !buy.buttonBuy1.activeSelf && !buy.LockPower[0].activeSelf);
        Assert.Equal(!enough, buy.getMoreGold.activeSelf);
        Open();
        Assert.Equal(!enough, buy.buttonBuy1.activeSelf);
    }

    [Fact]
    public void SharingOnFacebookUnlocksTheCharacter()
    {
        Open();
        buy._BuyPlayer("ShareFacebook");
        Assert.Contains("NinjaChipmunk", Facebook.Unity.FB.LastSharedLink.ToString());
        // A share counts as an unlock for slot 0, clearing buttonBuy0 and LockPower[3].
        Assert.Equal(1, PlayerPrefs.GetInt("SaveButton0"));
        Assert.False(buy.buttonBuy0.activeSelf || buy.LockPower[3].activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StoreUnlocksSamOrTomOnlyWhenPaid(bool tom)
    {
        Open();
        Action purchase = tom ? buy.BuyPlayer4 : buy.BuyPlayer3;
        purchase();
        // Before PaidStore.Open the purchase must save nothing. After it, the same call saves
        // SaveButton3 or SaveButton4 and clears the matching buy button and LockPower entry: 1 for
        // BuyPlayer3, 2 for BuyPlayer4.
        Assert.Equal(0, PlayerPrefs.GetInt(tom ? "SaveButton4" : "SaveButton3"));
        ShopKit.PaidStore.Open();
        purchase();
        Assert.Equal(1, PlayerPrefs.GetInt(tom ? "SaveButton4" : "SaveButton3"));
        Assert.False((tom ? buy.buttonBuy4 : buy.buttonBuy3).activeSelf || buy.LockPower[tom ? 2 : 1].activeSelf);
    }

    [Fact]
    public void TrialLoadsThePickedCharacterWhichJumpsOnTap()
    {
        Engine.RegisterScene("Trial2", () =>
        {
            // The wall sits at x -4.5, on the GroundCheck layer, just left of the heroes at x -3.8
            // and y -3.6.
            GameObject wall = Level.Make("Wall", new Vector3(-4.5f, 0, 0));
            wall.layer = LayerMask.NameToLayer("GroundCheck");
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
            ShopKit.Add<TrialPlayer>("Trial").player = ShopKit.Many(2, i => Level.Item("Hero" + i, "Player", new Vector3(-3.8f, -3.6f, 0), typeof(Animator), typeof(TryPlayer)));
        });
        Open();
        shop.clickButton("Player3");
        // After Player3 and Trial, one second of frames must end in Trial2 with a clone of the
        // second hero, which a tap sets to LeftToRight.
        buy._BuyPlayer("Trial");
        Engine.Run(1f);
        Assert.Equal("Trial2", Application.loadedLevelName);
        TryPlayer player = UnityEngine.Object.FindObjectOfType<TryPlayer>();
        Assert.Equal("Hero1(Clone)", player.name);
        Input.Press(KeyCode.Mouse0);
        Engine.Step();
        Assert.True(player.GetComponent<Animator>().GetBool("LeftToRight"));
    }

    /// <summary>An upgrade costs its price, which rises by 1000; short of gold, Yes opens the coin shop.</summary>
    [Theory]
    [InlineData(typeof(ShopPlayer1))]
    [InlineData(typeof(ShopPlayer2))]
    [InlineData(typeof(ShopPlayer3))]
    [InlineData(typeof(ShopPlayer4))]
    public void UpgradeCostsItsPriceUntilGoldRunsShort(Type type)
    {
        // Traced: 1500 minus the 1000 price leaves 500, and the shield bar fills to about 0.17.
        // After 1.1 s both cost labels read 2000, so the second buy is 1500 short. It only shows
        // the prompt and the coins stay at 500.
        PlayerPrefs.SetInt("TotalCoins", 1500);
        dynamic up = Upgrades(type);
        up.ClickShopPlayer1("BuyInvisible");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(0.17f, (float)up.fillShield.fillAmount, 3);
        Engine.Run(1.1f);
        Assert.Equal("2000", (string)up.shieldCost.text);
        Assert.Equal("2000", (string)up.magnetCost.text);
        up.ClickShopPlayer1("BuyInvisible");
        GameObject prompt = up.getMoreGold;
        Assert.True(prompt.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Engine.Step();
        // Yes hides the prompt and shows the coin shop object.
        prompt.GetComponent<NotEnoughGold>().ClickButton("Yes");
        Assert.False(prompt.activeSelf);
        Assert.True(prompt.GetComponent<NotEnoughGold>().buyCoin.activeSelf);
    }

    /// <summary>A skill lasts 5 s never upgraded; each upgrade bought adds 0.17 of that in play.</summary>
    [Theory]
    [InlineData(typeof(ShopPlayer1), "BuyRieng2", "shurikenValue")]
    [InlineData(typeof(ShopPlayer2), "BuyRieng2", "butterflyValue")]
    [InlineData(typeof(ShopPlayer3), "BuyRieng1", "fireValue")]
    [InlineData(typeof(ShopPlayer4), "BuyRieng2", "lightingValue")]
    public void SkillUpgradeLengthensTheSkillInPlay(Type type, string button, string skill)
    {
        // 10000 coins cover the loop's three buys, 1000 + 2000 + 3000 = 6000, with the price
        // rising by 1000 each time.
        PlayerPrefs.SetInt("TotalCoins", 10000);
        Level.Customize = null;
        Level.Register();
        // Each pass loads the level, reads the skill multiplier by reflection, then buys one
        // upgrade in a fresh menu, so successive passes see 1, 1.17 and 1.34.
        foreach (float value in new[] { 1f, 1.17f, 1.34f })
        {
            SceneManager.LoadScene(Level.Scene);
            Engine.Step();
            Assert.Equal(value, (float)typeof(ProgressBar).GetField(skill).GetValue(UI_InGame._static.progressBar), 3);
            Upgrades(type).ClickShopPlayer1(button);
        }
    }

    [Fact]
    public void UpgradePastOneIsFullAndSellsNoMore()
    {
        PlayerPrefs.SetInt("TotalCoins", 5000);
        // A saved shield power of 1.02 is above 1, so the label reads Full. A click then leaves
        // the coins at 5000 and shows the gold prompt.
        PlayerPrefs.SetFloat("ShieldPowerPlayer1", 1.02f);
        dynamic up = Upgrades(typeof(ShopPlayer1));
        Engine.Run(1.1f);
        Assert.Equal("Full", (string)up.shieldCost.text);
        up.ClickShopPlayer1("BuyInvisible");
        Assert.True(((GameObject)up.getMoreGold).activeSelf);
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalCoins"));
    }
}
