// The two scenes, built the way the engine loads them: the objects the scripts find by name, with
// the components they get, the buttons wired to the panels' methods and the prefabs the scripts copy.
// The world is 4.8 units wide and 8 high, centred on the camera.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Program sets this before loading Menu.
    /// </summary>
    public static string RankingUrl;

    /// <summary>
    /// One clip shared by every sound object in both scenes.
    /// </summary>
    private static readonly AudioClip Blank = new AudioClip("blank", 0.5f);

    /// <summary>
    /// Builds PM_Menus with the Main, PickName, PickCountry, Loading, Rankings and Credits panels,
    /// each holding a "Script" child that its buttons call. The panel manager is added last, once
    /// all its panels exist.
    /// </summary>
    public static void Menu()
    {
        Common();
        Ranking ranking = Obj("Ranking", null).AddComponent<Ranking>();
        ranking._url = RankingUrl;
        GameObject menus = Obj("PM_Menus", null);

        GameObject main = Obj("Main", menus);
        MainScript mainScript = Obj("Script", main).AddComponent<MainScript>();
        // The lambda builds the prefab's objects; the script gets the GameObject that
        // Engine.Prefab returns.
        mainScript._googleAnalytics = Engine.Prefab(() => Obj("GoogleAnalytics", null).AddComponent<Google>().gameObject);
        mainScript._facebookManager = Engine.Prefab(() => Obj("FacebookManager", null));
        // A null caption leaves the toggle without a "lbl" child.
        Align(Button<UIStateToggleBtn>("tb_Sounds", Obj("ps_TopPanel", main), mainScript, "SoundEvent", null), AnchorType.UPPER_RIGHT);
        // Placed at y = -3 in a world running from -4 to 4, it sits one unit above the bottom
        // edge; its width of 4 leaves 0.4 on each side of 4.8.
        GameObject bottom = Obj("ps_BottomPanel", main, 0, -3);
        bottom.AddComponent<PackedSprite>().width = 4;
        // On each press, UIButton.Press calls the named method on mainScript through Engine.Call.
        Button<UIButton>("btn_Play", bottom, mainScript, "PlayEvent", StringsKeys.PlayButton);
        Button<UIButton>("btn_Rankings", bottom, mainScript, "RankingsEvent", StringsKeys.RankingButton);
        Button<UIButton>("btn_Credits", bottom, mainScript, "CreditsEvent", StringsKeys.CreditsButton);
        Button<UIButton>("btn_MoreGames", bottom, mainScript, "MoreGamesEvent", StringsKeys.MoreGamesButton);
        Button<UIButton>("btn_RemoveAds", bottom, mainScript, "RemoveAdsEvent", StringsKeys.RemoveAdsButton);

        GameObject pickName = Obj("PickName", menus);
        PickNameScript pickNameScript = Obj("Script", pickName).AddComponent<PickNameScript>();
        Caption("lbl_Title", pickName, StringsKeys.PickNameTitle);
        GameObject namePanel = Obj("ps_Panel", pickName);
        // Found by name, as in the command "type tf_Name ...".
        Obj("tf_Name", namePanel).AddComponent<UITextField>();
        Button<UIButton>("btn_Ok", namePanel, pickNameScript, "OkEvent", StringsKeys.Ok);

        GameObject pickCountry = Obj("PickCountry", menus);
        Obj("Script", pickCountry).AddComponent<PickCountryScript>()._countryPrefab = Engine.Prefab(() =>
        {
            GameObject row = Row("Country");
            // Only the method name is set here; UIButton.Press calls nothing while
            // scriptWithMethodToInvoke is null.
            row.GetComponent<UIListItem>().methodToInvoke = "SelectEvent";
            Obj("Script", row).AddComponent<Country>();
            return row;
        });
        Caption("lbl_Title", pickCountry, StringsKeys.CountryLabel);
        Obj("Countries", pickCountry).AddComponent<UIScrollList>();

        Loading(menus);

        GameObject rankings = Obj("Rankings", menus);
        RankingsScript rankingsScript = Obj("Script", rankings).AddComponent<RankingsScript>();
        rankingsScript._rankingItemPrefab = Engine.Prefab(() =>
        {
            GameObject row = Row("RankingRow");
            // RankingItem sits on the row's Script child and finds lbl_Position, lbl_Name,
            // lbl_Score and ps_Flag through transform.parent, so all four must be siblings of
            // Script.
            Obj("Script", row).AddComponent<RankingItem>();
            Label("lbl_Position", row);
            Label("lbl_Score", row);
            return row;
        });
        foreach (string label in new[] { "lbl_Best", "lbl_Country", "lbl_Name", "lbl_Total" })
        {
            Label(label, rankings);
        }
        GameObject tabs = Obj("ps_MenuPanel", rankings);
        // The four buttons share the ps_MenuPanel parent, so UIRadioBtn.Press treats them as one
        // group. The first starts on, and all four call RankingsCallback.
        Button<UIRadioBtn>("rb_RecordsCountry", tabs, rankingsScript, "RankingsCallback", StringsKeys.HighScoreCountryButton).Value = true;
        Button<UIRadioBtn>("rb_TotalCountry", tabs, rankingsScript, "RankingsCallback", StringsKeys.TotalCountryButton);
        Button<UIRadioBtn>("rb_RecordsPlayer", tabs, rankingsScript, "RankingsCallback", StringsKeys.HighScorePlayerButton);
        Button<UIRadioBtn>("rb_TotalPlayer", tabs, rankingsScript, "RankingsCallback", StringsKeys.TotalPlayerButton);
        Obj("List", rankings).AddComponent<UIScrollList>();
        Align(Button<UIButton>("btn_Back", rankings, rankingsScript, "BackEvent", StringsKeys.BackButton), AnchorType.UPPER_LEFT);

        GameObject credits = Obj("Credits", menus);
        CreditsScript creditsScript = Obj("Script", credits).AddComponent<CreditsScript>();
        Caption("lbl_Title", credits, StringsKeys.CreditsTitle);
        Caption("lbl_Content", credits, StringsKeys.CreditsContent);
        Align(Button<UIButton>("btn_Back", credits, creditsScript, "BackEvent", StringsKeys.BackButton), AnchorType.UPPER_LEFT);
        Button<UIButton>("btn_Facebook", credits, creditsScript, "FacebookEvent", StringsKeys.Facebook);
        Button<UIButton>("btn_Twitter", credits, creditsScript, "TwitterEvent", StringsKeys.Twitter);

        // Added after every panel is in place under PM_Menus.
        menus.AddComponent<UIPanelManager>();
    }

    /// <summary>
    /// Builds PM_HUD with the GamePlay, GameOver and Loading panels, then the physics world, the
    /// tutorial objects and the GameManager with its Point prefab.
    /// </summary>
    public static void GamePlay()
    {
        Common();
        GameObject hud = Obj("PM_HUD", null);

        GameObject play = Obj("GamePlay", hud);
        Obj("Script", play).AddComponent<GamePlayScript>();
        Align(Label("lbl_Score", play), AnchorType.UPPER_LEFT);
        // At y = 3.5, the bar sits half a unit below the top edge at 4.
        Obj("pb_Bar", play, 0, 3.5f).AddComponent<UIProgressBar>();

        GameObject over = Obj("GameOver", hud);
        GameOverScript gameOverScript = Obj("Script", over).AddComponent<GameOverScript>();
        gameOverScript._callJavaCode = Engine.Prefab(() => Obj("CallJavaCode", null).AddComponent<CallJavaCode>().gameObject);
        gameOverScript._tapjoyPlugin = Engine.Prefab(() => Obj("TapjoyPlugin", null));
        GameObject panel = Obj("ps_Panel", over);
        foreach (string label in new[] { "lbl_Score", "lbl_Record", "lbl_Total", "lbl_Title" })
        {
            Label(label, panel);
        }
        GameObject xp = Obj("pg_Xp", panel);
        xp.AddComponent<UIProgressBar>();
        // These labels are children of pg_Xp, not of ps_Panel.
        foreach (string label in new[] { "lbl_PrevXP", "lbl_Level", "lbl_Multiplier", "lbl_NexXP" })
        {
            Label(label, xp);
        }
        Button<UIButton>("btn_Menu", panel, gameOverScript, "MenuEvent", StringsKeys.MenuButton);
        Button<UIButton>("btn_Retry", panel, gameOverScript, "RetryEvent", StringsKeys.RetryButton);
        Align(Button<UIStateToggleBtn>("tb_Sound", panel, gameOverScript, "SoundEvent", null), AnchorType.UPPER_RIGHT);

        Loading(hud);

        // The walls stand at x = ±2.4, the world's side edges, and reach 100 units high.
        Box("WallLeft", -2.4f, 0, 1, 100, false);
        Box("WallRight", 2.4f, 0, 1, 100, false);
        // The floor is centred at y = -4, the bottom edge, so its top face lies at -3.5.
        Box("Floor", 0, -4, 100, 1, false);
        // At x = 200, the tutorial line and the tutorial box sit far outside the 4.8-unit-wide
        // view.
        Box("TutorialLine", 200, 0, 4.8f, 0.2f, true);
        Box("Star", 0, 1.5f, 1, 1, true);

        // With a radius of 0.4 at y = -3.1, the ball's bottom is at -3.5, resting on the floor's
        // top face.
        GameObject ball = Obj("Ball", null, 0, -3.1f);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.4f;
        Obj("ParticleSystem", ball).AddComponent<ParticleSystem>();
        ball.AddComponent<Ball>();

        GameObject arrow = Obj("Arrow", null, 0, 2.5f);
        // The arrow sits at y = 2.5, and its two halves at ±1.5, each with its own lbl_Value.
        Label("lbl_Value", Obj("ArrowLeft", arrow, -1.5f, 0));
        Label("lbl_Value", Obj("ArrowRight", arrow, 1.5f, 0));
        arrow.AddComponent<Arrow>();

        GameObject tutorialBox = Obj("TutorialBox", null, 200, 2);
        // AutoSetString fills lbl_Tutorial with the Tutorial01 text.
        Label("lbl_Tutorial", tutorialBox).gameObject.AddComponent<AutoSetString>()._key = StringsKeys.Tutorial01;
        tutorialBox.AddComponent<TutorialBox>();
        GameObject tutorialArrow = Obj("TutorialArrowWrapper", null);
        Obj("TutorialArrow", tutorialArrow).AddComponent<Animation>();
        tutorialArrow.AddComponent<TutorialArrowWrapper>();

        Obj("GameManager", null).AddComponent<GameManager>()._pointPrefab = Engine.Prefab(() =>
        {
            GameObject point = Obj("Point", null);
            // SpriteText is added before Point because Point.Reset gets it with GetComponent.
            point.AddComponent<SpriteText>();
            return point.AddComponent<Point>().gameObject;
        });
        hud.AddComponent<UIPanelManager>();
    }

    /// <summary>The camera, the popup, the UI manager and the sounds, in both scenes.</summary>
    private static void Common()
    {
        // Placed at z = -10, facing the world; the MainCamera tag lets Camera.mainCamera find it,
        // as Show does.
        GameObject mainCamera = Obj("Main Camera", null, 0, 0, -10);
        mainCamera.tag = "MainCamera";
        Camera camera = mainCamera.AddComponent<Camera>();

        GameObject popup = Obj("Popup", null);
        PopupScript popupScript = Obj("Script", popup).AddComponent<PopupScript>();
        Label("TitleLabel", popup);
        Label("ContentLabel", popup);
        // These three labels have no key, so their text comes from elsewhere.
        Label("lbl", Button<UIButton>("LeftButton", popup, popupScript, "LeftClick", null));
        Label("lbl", Button<UIButton>("CenterButton", popup, popupScript, "CenterClick", null));
        Label("lbl", Button<UIButton>("RightButton", popup, popupScript, "RightClick", null));
        // The Facebook button calls RightClick and the Twitter button calls LeftClick.
        Button<UIButton>("FacebookButton", popup, popupScript, "RightClick", StringsKeys.Facebook);
        Button<UIButton>("TwitterButton", popup, popupScript, "LeftClick", StringsKeys.Twitter);
        Camera popupCamera = Obj("PopupCamera", popup).AddComponent<Camera>();
        Obj("BlackBackground", popup).AddComponent<PackedSprite>();

        // The popup camera takes layer 9 and the main camera layer 8, both with a ray depth of
        // 100.
        Obj("UIManager", null).AddComponent<UIManager>().uiCameras = new[]
        {
            new EZCameraSettings { camera = popupCamera, mask = 1 << 9, rayDepth = 100 },
            new EZCameraSettings { camera = camera, mask = 1 << 8, rayDepth = 100 }
        };

        // FX_Button gets a plain AudioSource; each of the other sounds also gets a DefaultFX
        // holding the blank clip.
        Obj("FX_Button", null).AddComponent<AudioSource>().clip = Blank;
        foreach (string fx in new[] { "FX_BallHit", "FX_BallBounceGrass", "FX_GoalpostHit", "FX_Star", "FX_Whistle", "FX_Goal", "FX_Torcida", "FX_Count" })
        {
            GameObject sound = Obj(fx, null);
            sound.AddComponent<AudioSource>();
            sound.AddComponent<DefaultFX>()._fxs = new[] { Blank };
        }
    }

    /// <summary>
    /// Each panel manager gets its own Loading panel, with a script and a caption.
    /// </summary>
    private static void Loading(GameObject manager)
    {
        GameObject loading = Obj("Loading", manager);
        Obj("Script", loading).AddComponent<LoadingScript>();
        Caption("lbl_Loading", loading, StringsKeys.Loading);
    }

    private static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root; the position is local to the parent.
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// This overload takes a component, so a label can be hung straight onto a returned button, as
    /// in Common.
    /// </summary>
    private static SpriteText Label(string name, Component parent)
    {
        return Label(name, parent.gameObject);
    }

    private static SpriteText Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<SpriteText>();
    }

    private static void Caption(string name, GameObject parent, StringsKeys key)
    {
        Label(name, parent).gameObject.AddComponent<AutoSetString>()._key = key;
    }

    /// <summary>
    /// A null caption adds no "lbl" child. The button is returned so callers can align it or set
    /// its Value.
    /// </summary>
    private static T Button<T>(string name, GameObject parent, MonoBehaviour script, string method, StringsKeys? caption) where T : UIButton, new()
    {
        T button = Obj(name, parent).AddComponent<T>();
        button.scriptWithMethodToInvoke = script;
        button.methodToInvoke = method;
        if (caption != null)
        {
            Caption("lbl", button.gameObject, caption.Value);
        }
        return button;
    }

    private static void Align(Component control, AnchorType anchor)
    {
        Align align = control.gameObject.AddComponent<Align>();
        align._anchor = anchor;
        // Every aligned control gets the same offset of 0.5.
        align._offset = 0.5f;
    }

    private static GameObject Row(string name)
    {
        // Rows start at the root; UIScrollList.AddItem reparents them under the list.
        GameObject row = Obj(name, null);
        row.AddComponent<UIListItem>();
        Label("lbl_Name", row);
        Obj("ps_Flag", row).AddComponent<PackedSprite>();
        return row;
    }

    private static void Box(string name, float x, float y, float width, float height, bool isTrigger)
    {
        GameObject box = Obj(name, null, x, y);
        // Each box is tagged with its own name, so colliders can be told apart by tag.
        box.tag = name;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        // The collider is 10 deep along z, from -5 to 5 around the ball's plane at z = 0.
        collider.size = new Vector3(width, height, 10);
        collider.isTrigger = isTrigger;
    }
}
