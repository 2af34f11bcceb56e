/*
 * Builds the game's single scene in code before Engine.Load runs. It creates every object with its
 * components, fills the public fields the scripts read, and wires button clicks and slider changes
 * to script methods. Small helpers create each object under its parent with its active state and
 * add a Text, Image, SpriteRenderer or Button. An object built inactive, with all that lies under
 * it, gets no Awake or OnEnable at load. The names given here are the names that typed actions and
 * the printed hierarchy use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code as the editor's scene file would hold it: its objects, their
/// Inspector fields, and the buttons and sliders wired to the methods that the scripts leave for the
/// scene. Art is blank placeholder sprites named after what they show. The doll's parts lie on
/// screen at x 300 and y 700 (head), 550 (body) and 400 (foot).
/// </summary>
public static class Scene
{
    public static void Build(bool deleteAll)
    {
        // Clearing the engine first keeps a second build from adding to the objects and scripts of
        // the first.
        Engine.Reset();
        GameObject camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Make("Ads", null).AddComponent<UnityAdsExample>();

        // The tutorial wakes before GameManager, so that deleteAll wipes what GameManager reads.
        TutorialControl tc = Make("Tutorial", null).AddComponent<TutorialControl>();
        tc.deleteAll = deleteAll;
        string[] steps = { "Pull the slider", "Round done: go and dress", "Open the dress menu", "Drag a garment onto the doll", "Now drag it off the doll" };
        // Creates inactive labels Step0 to Step4 under the tutorial object, in the order of the
        // texts, and stores them in that order.
        tc._allSteps = steps.Select((text, i) => Label("Step" + i, tc.gameObject, text, false).gameObject).ToArray();

        GameManager gm = Make("GameManager", null).AddComponent<GameManager>();
        gm._tc = tc;
        gm._tutorial = tc.gameObject;
        gm._moreGames = "https://example.com/more-games";
        gm._privacyPolicy = "https://example.com/privacy-policy";
        // These lists must exist before OnEnable runs, because a prize script adds its own object
        // to one of them then. SelectBodyClothesStart, for example, adds itself to _closedBody.
        gm._closedHead = new List<GameObject>();
        gm._closedBody = new List<GameObject>();
        gm._closedFoot = new List<GameObject>();
        gm._closedGirls = new List<GameObject>();

        GameObject canvas = Make("Canvas", null);
        GameObject menu = Make("Menu", canvas);
        // The game canvas starts inactive, so none of its scripts wake at load. The menu is handed
        // over as the object to hide and the game as the one to show.
        GameObject game = Make("Game", canvas, false);
        gm._objectsForDisable = new[] { menu };
        gm._objectsForEnabled = new[] { game };

        Text coins = Label("Coins", game, "");
        gm._counterToRestartRotateUI = Label("Spins", game, "");
        // The figure and its three parts start with no sprite. Later the won prizes set the part
        // sprites, and the menu figures set the whole figure.
        SpriteRenderer figure = Drawing("Figure", game, null);
        SpriteRenderer figureHead = Drawing("FigureHead", figure.gameObject, null);
        SpriteRenderer figureBody = Drawing("FigureBody", figure.gameObject, null);
        SpriteRenderer figureFoot = Drawing("FigureFoot", figure.gameObject, null);
        // Both eyes start at their given offsets and keep them as _startPos. Only the left eye has
        // CostilPos, and only the right has _isReturn set.
        Eye("EyeLeft", figure.gameObject, new Vector2(-0.4f, 0.8f), false).AddComponent<CostilPos>();
        Eye("EyeRight", figure.gameObject, new Vector2(0.4f, 0.8f), true);
        Image task = Picture("Task", game, null);
        gm._tutorialCanvas = Label("LearnCanvas", game, "Drag a garment off the doll to take it off", false).gameObject;

        GameObject startGame = gm._startGame = Make("StartGame", game);
        Press("BallButton", startGame, gm.EnterSharRotateScreen);
        Press("DressButton", startGame, gm.EnterDressInSceneScreen);
        Press("BackButton", startGame, gm.InBackMenu);
        gm._girlsForDisable = Picture("GirlPreview", startGame, "GirlPreview");
        Button x2 = Press("X2", startGame);
        // The X2 button's own script gets a reference to the button. Clicking the button calls
        // InsertButtonInteractable on that script.
        ControlX2 x2Control = x2.gameObject.AddComponent<ControlX2>();
        x2Control._x2Button = x2;
        x2.onClick.AddListener(x2Control.InsertButtonInteractable);
        NotEnoughControl store = Make("Store", startGame).AddComponent<NotEnoughControl>();
        store._numb = 800;
        gm._allTextMoney = new[] { coins, Label("StoreCoins", store.gameObject, "") };
        store._childrenNotEnough = Label("NotEnough", store.gameObject, "Not enough coins for 800").gameObject;
        // Listeners run in the order added: store.SendObjects first, then gm.SendShowAd.
        Press("WatchVideo", store._childrenNotEnough, store.SendObjects, gm.SendShowAd);
        store._childrenBuy = Label("BuyPanel", store.gameObject, "Buy for 800?", false).gameObject;

        GameObject ballScreen = Make("BallScreen", game, false);
        gm._sharRotateScreenObjects = new[] { ballScreen };
        GameObject ballObject = Make("Ball", ballScreen);
        ballObject.transform.eulerAngles = new Vector3(0, 180, 0);
        SharControl ball = ballObject.AddComponent<SharControl>();
        ball._animator = ballObject.AddComponent<Animator>();
        ball._tc = tc;
        ball._tutorObj = Label("Hint", ballScreen, "Pull the slider to peel the ball", false).gameObject;
        ball._allPartsMesh = new MeshRenderer[3];
        ball._allSliderStep = new Slider[3];
        // Each pass builds layer i with two materials and an inactive Slider i+1 that drives that
        // layer. The three sliders call SendValue, SendValue2 and SendValue3, which are picked by
        // index. The cast gives the conditional a delegate type, since two bare method groups have
        // none. The lambda drops the new float value. It captures the finish variable of its own
        // pass, so each slider keeps its own method.
        for (int i = 0; i < 3; i++)
        {
            MeshRenderer layer = ball._allPartsMesh[i] = Make("Layer" + (i + 1), ballObject).AddComponent<MeshRenderer>();
            layer.materials = new[] { new Material(), new Material() };
            Slider slider = ball._allSliderStep[i] = Make("Slider" + (i + 1), ballScreen, false).AddComponent<Slider>();
            Slider_1_Control control = slider.gameObject.AddComponent<Slider_1_Control>();
            control._meshForSendValue = layer;
            control._sc = ball;
            control._tutorial = ball._tutorObj;
            UnityAction finish = i == 0 ? control.SendValue : i == 1 ? (UnityAction)control.SendValue2 : control.SendValue3;
            slider.onValueChanged.AddListener(value => finish());
        }
        gm._headImageOnCirkle = Picture("HeadCircle", ballScreen, null, false);
        gm._bodyImageOnCirkle = Picture("BodyCircle", ballScreen, null, false);
        gm._footImageOnCirkle = Picture("FootCircle", ballScreen, null, false);
        gm._girlImageOnCirkle = Picture("GirlCircle", ballScreen, null, false);
        GameObject prizes = Make("Prizes", ballScreen);
        string[] dolls = { "LolRed", "LolBlue" };
        for (int i = 0; i < 2; i++)
        {
            // Pass 0 makes Cap, Shirt, Boots and LolRed, and pass 1 makes Crown, Gown, Sneakers
            // and LolBlue. Each prize is an image named after its sprite, with a button whose
            // click calls OnPointerDown. For the body prize, that click copies its sprite onto
            // FigureBody.
            SelectHeadClothesStart head = Prize<SelectHeadClothesStart>(new[] { "Cap", "Crown" }[i], prizes);
            head._headInScene = figureHead;
            head.GetComponent<Button>().onClick.AddListener(head.OnPointerDown);
            SelectBodyClothesStart body = Prize<SelectBodyClothesStart>(new[] { "Shirt", "Gown" }[i], prizes);
            body._bodyInScene = figureBody;
            body.GetComponent<Button>().onClick.AddListener(body.OnPointerDown);
            SelectFootClothesStart foot = Prize<SelectFootClothesStart>(new[] { "Boots", "Sneakers" }[i], prizes);
            foot._footInScene = figureFoot;
            foot.GetComponent<Button>().onClick.AddListener(foot.OnPointerDown);
            SelectGirlsClothesStart girl = Prize<SelectGirlsClothesStart>(dolls[i], prizes);
            // The girl prize's _footInScene field gets the whole figure, not the foot part.
            girl._footInScene = figure;
            girl.GetComponent<Button>().onClick.AddListener(girl.OnPointerDown);
        }
        // This button has the same name as the Home button on the dress screen.
        Press("Home", ballScreen, gm.InMenuScreen);
        Press("ToDress", ballScreen, gm.EnterDressInSceneScreen);
        gm._parentTimerPanel = Make("TimerParent", ballScreen, false);
        // The timer panel sits under an inactive parent and is itself inactive. The skip window is
        // a sibling of the timer panel, not its child, and the Cover under the timer panel gets a
        // reference to it.
        QuestionSkipTimerControl timer = Make("TimerPanel", gm._parentTimerPanel, false).AddComponent<QuestionSkipTimerControl>();
        ball._panelTimer = timer.gameObject;
        timer._sc = ball;
        timer._minutesUi = Label("Minutes", timer.gameObject, "");
        timer._secondsUi = Label("Seconds", timer.gameObject, "");
        timer._costilForSendTimePanel = Label("SkipWindow", gm._parentTimerPanel, "Skip the wait?", false).gameObject;
        Make("Cover", timer.gameObject).AddComponent<CostilUnvisibleSendSkipPanel>()._forSendWindow = timer._costilForSendTimePanel;

        GameObject dressScreen = Make("DressScreen", game, false);
        gm._dressDollInSceneObjects = new[] { dressScreen };
        // The dressed doll starts with the first doll's sprite. One inactive ghost drawing is
        // shared by every part and every garment for dragging.
        SpriteRenderer doll = Drawing("Doll", dressScreen, dolls[0]);
        GameObject ghost = Drawing("DragGhost", dressScreen, null, false).gameObject;
        // Each part is a child of the doll at a local height (head 2, body 0.5, foot -1) and is
        // tagged Head, Body or Foot. The head lists three garments, and the body and foot list two
        // each.
        SelectAndDragColliders[] parts =
        {
            Part("DollHead", "Head", 2f, doll.gameObject, ghost, "Bow", "Cap", "Crown"),
            Part("DollBody", "Body", 0.5f, doll.gameObject, ghost, "Shirt", "Gown"),
            Part("DollFoot", "Foot", -1f, doll.gameObject, ghost, "Boots", "Sneakers")
        };
        gm._forResetDress = parts;
        // The menu is made with a RectTransform, so the cast below succeeds. The cast would throw
        // on an object made without one.
        MoveMenuDress dressMenu = Make("DressMenu", dressScreen, true, true).AddComponent<MoveMenuDress>();
        ((RectTransform)dressMenu.transform).anchoredPosition = new Vector2(154, 0);
        // The cast from p to TypeImage needs the parts in Head, Body, Foot order, matching the
        // enum. Each garment in a part's sprite list gets its own menu entry.
        for (int p = 0; p < parts.Length; p++)
        {
            for (int i = 0; i < parts[p]._ids._allSprites.Length; i++)
                Garment(dressMenu.gameObject, parts[p], (TypeImage)p, i, ghost, tc);
        }
        SelectNeedMenuMove opener = Make("DressMenuButton", dressScreen).AddComponent<SelectNeedMenuMove>();
        opener._mmd = dressMenu;
        opener._tc = tc;
        Press("DressMenuHide", dressScreen, dressMenu.HideMenu);
        Press("DressMenuToggle", dressScreen, dressMenu.SendNeedBool);
        MoveMenuKukl dollMenu = Make("DollMenu", dressScreen, true, true).AddComponent<MoveMenuKukl>();
        ((RectTransform)dollMenu.transform).anchoredPosition = new Vector2(-80, 0);
        // Each doll image in the doll menu gets a button and a SelectLolInScene script holding its
        // index, so tapping it can change the dressed doll.
        for (int i = 0; i < 2; i++)
        {
            Image image = Picture(dolls[i], dollMenu.gameObject, dolls[i]);
            image.gameObject.AddComponent<Button>();
            SelectLolInScene pick = image.gameObject.AddComponent<SelectLolInScene>();
            pick._index = i;
            pick._bearInScene = doll;
        }
        // Both arrows call the same SendNeedBool. Only the left one starts hidden.
        dollMenu._rightArrow = Press("DollMenuRight", dressScreen, dollMenu.SendNeedBool).gameObject;
        dollMenu._leftArrow = Press("DollMenuLeft", dressScreen, dollMenu.SendNeedBool).gameObject;
        dollMenu._leftArrow.SetActive(false);
        Press("ResetDress", dressScreen, gm.ResetDressSend);
        Press("Home", dressScreen, gm.InMenuScreen);

        // The title text starts empty, and the script added to it holds one string for each
        // language.
        Localizations title = Label("Title", menu, "").gameObject.AddComponent<Localizations>();
        title._rus = "Одень куклу";
        title._eng = "Dress the doll";
        Button play = Press("Play", menu);
        GameObject question = Make("VideoQuestion", menu, false);
        TextInstallLanguich questionText = Label("QuestionText", question, "").gameObject.AddComponent<TextInstallLanguich>();
        questionText._russianLang = "Посмотреть видео, чтобы открыть фигурку?";
        questionText._englandLang = "Watch a video to unlock this figure?";
        Button yes = Press("Yes", question);
        Press("No", question, () => question.SetActive(false));
        string[] bears = { "BearPink", "BearGreen" };
        // Each menu figure gets a lock image as its child. All the figures share the same figure,
        // task image, question panel, Yes button and Play button.
        for (int i = 0; i < 2; i++)
        {
            Image image = Picture("Figure" + i, menu, bears[i]);
            GumSelectControl choice = image.gameObject.AddComponent<GumSelectControl>();
            choice._index = i;
            choice._lockIcon = Picture("Lock" + i, image.gameObject, "Lock").gameObject;
            choice._bearInScene = figure;
            choice._bearInTask = task;
            choice._questionPlayerADsShow = question;
            choice._yesButtonBuyPanel = yes;
            choice._playGame = play;
        }
        Press("MoreGames", menu, gm.MoreGames);
        Press("Privacy", menu, gm.PrivacyPolicy);
        SwitcherControl switcher = Make("Switcher", menu).AddComponent<SwitcherControl>();
        // Slide0 to Slide2 are made under the switcher, and only Slide0 starts active. The arrows
        // step back and forth through them.
        switcher._allObjects = new[] { 0, 1, 2 }.Select(i => Label("Slide" + i, switcher.gameObject, "Slide " + i, i == 0).gameObject).ToArray();
        switcher._leftButton = Press("SwitchLeft", switcher.gameObject, switcher.DecrementButton).gameObject;
        switcher._rightButton = Press("SwitchRight", switcher.gameObject, switcher.IncrementButton).gameObject;
    }

    private static GameObject Make(string name, GameObject parent, bool active = true, bool ui = false)
    {
        // With ui set, the object gets a RectTransform, which UI placement code can cast to. A
        // null parent leaves the object at the root.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, GameObject parent, string sprite, bool active = true)
    {
        Image image = Make(name, parent, active).AddComponent<Image>();
        // A null name leaves the sprite empty. Any other name gets a new blank sprite under that
        // name, which Show prints.
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image;
    }

    private static SpriteRenderer Drawing(string name, GameObject parent, string sprite, bool active = true)
    {
        SpriteRenderer drawing = Make(name, parent, active).AddComponent<SpriteRenderer>();
        drawing.sprite = sprite == null ? null : new Sprite(sprite);
        return drawing;
    }

    private static Button Press(string name, GameObject parent, params UnityAction[] calls)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// The prize is an image whose sprite has the same name as the object, with a Button added
    /// before the prize script, so the click wiring can find both.
    /// </summary>
    private static T Prize<T>(string name, GameObject parent) where T : IParents, new()
    {
        Image image = Picture(name, parent, name);
        image.gameObject.AddComponent<Button>();
        return image.gameObject.AddComponent<T>();
    }

    private static GameObject Eye(string name, GameObject parent, Vector2 start, bool isReturn)
    {
        GameObject go = Make(name, parent);
        // The starting point is set both as the position and as _startPos. The Rigidbody2D lets
        // each Frame move the eye by its velocity.
        go.transform.position = start;
        go.AddComponent<Rigidbody2D>();
        EyeMove eye = go.AddComponent<EyeMove>();
        eye._startPos = start;
        eye._isReturn = isReturn;
        return go;
    }

    /// <summary>A part of the doll: what it wears, its collider and the drag that takes it off.</summary>
    private static SelectAndDragColliders Part(string name, string tag, float y, GameObject doll, GameObject ghost, params string[] garments)
    {
        GameObject go = Make(name, doll);
        // The tag is set on the object and also kept in _currentTag, which Garment passes on as
        // the tag a garment needs.
        go.tag = tag;
        go.transform.position = new Vector3(0, y, 0);
        SpriteRenderer worn = go.AddComponent<SpriteRenderer>();
        InsertDressInScene ids = go.AddComponent<InsertDressInScene>();
        ids._allSprites = garments.Select(g => new Sprite(g)).ToArray();
        // A 2 by 1.5 by 1 box collider gives the part an area that can be pressed. The worn
        // renderer starts with no sprite.
        go.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 1);
        SelectAndDragColliders drag = go.AddComponent<SelectAndDragColliders>();
        drag._childrenSr = worn;
        drag._chidrenObjForDrag = ghost;
        drag._currentTag = tag;
        drag._ids = ids;
        return drag;
    }

    /// <summary>A garment of the dress menu; only the first head garment is free.</summary>
    private static void Garment(GameObject menu, SelectAndDragColliders part, TypeImage type, int position, GameObject ghost, TutorialControl tc)
    {
        Sprite sprite = part._ids._allSprites[position];
        // The image is made with no sprite and then gets the part's own Sprite object, the same
        // one the part's InsertDressInScene holds.
        Image image = Picture(sprite.name, menu, null);
        image.sprite = sprite;
        image.gameObject.AddComponent<Button>();
        SelectAndDragDress garment = image.gameObject.AddComponent<SelectAndDragDress>();
        // Head garments count from 0 and the others from 1. So Bow, Cap and Crown get 0, 1 and 2,
        // while Shirt and Gown, or Boots and Sneakers, get 1 and 2. _indexForDressScene is
        // position plus one for every type, so Bow gets 1.
        garment._index = type == TypeImage.Head ? position : position + 1;
        garment._mainSprite = sprite;
        garment._lockIcon = Make(sprite.name + "Lock", image.gameObject, false);
        garment._chidrenImage = part._childrenSr;
        garment._needTag = part._currentTag;
        garment._indexForDressScene = position + 1;
        garment._ids = part._ids;
        garment._typeImage = type;
        garment._chidrenSpriteForDrag = ghost;
        // The garment gets an empty array, so no NotEnoughControl is linked to it.
        garment._allNEC = new NotEnoughControl[0];
        garment._tc = tc;
    }
}
