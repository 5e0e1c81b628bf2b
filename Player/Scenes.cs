// The Player's scene builders for the boot, title, cartoon, bridge, rest, end and test pages.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each scene name is bound to the builder that makes its objects; SOMII is the one Boot loads.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("SOMII", SOMII);
        Engine.RegisterScene("Title", Title);
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("Title_Mini", TitleMini);
        Engine.RegisterScene("TestPage", TestPage);
        Engine.RegisterScene("BridgePage", BridgePage);
        Engine.RegisterScene("RestTime", RestTime);
        Engine.RegisterScene("EndPage", EndPage);
        Engine.RegisterScene("WhoAmI", WhoAmI);
        Engine.RegisterScene("HardepQuestion", HardepQuestion);
        Engine.RegisterScene("CarpetFind", CarpetFind);
        Engine.RegisterScene("CarpetSewing", CarpetSewing);
        Engine.RegisterScene("AvoidFireball", AvoidFireball);
        Engine.RegisterScene("FindAli", FindAli);
        Engine.RegisterScene("Bridge", Bridge);
        Engine.RegisterScene("OpenDoor", OpenDoor);
        Engine.RegisterScene("StopEngine", StopEngine);
        Engine.RegisterScene("LostMemory", LostMemory);
    }

    static void SOMII()
    {
        MainCamera();
        // GameData starts with a new, empty Data.
        Add<GameData>("GameData").data = new Data();
        Add<NetworkHttp>("NetworkHttp");
        Add<SOMII>("SOMII");
    }

    static Dropdown Choices(string name, int count, int first)
    {
        // Option labels run from first to first + count - 1, so a value of 0 means the label
        // "first".
        Dropdown dropdown = Add<Dropdown>(name);
        for (int i = 0; i < count; i++)
            dropdown.options.Add(new Dropdown.OptionData((first + i).ToString()));
        return dropdown;
    }

    static void Title()
    {
        Title title = MainCamera().AddComponent<Title>();
        AddEventSystem();
        GameObject inputCode = Obj("InputCode");
        title.inputField_Code = Add<InputField>("InputField_Code");
        UIButton("Button_Confirm", title.ClickCodeInput);
        // A "MoveOut" tween is a hide: the group starts at alpha 1 and is clickable, then fades to
        // 0 when played.
        Tween("InputCode_MoveOut", inputCode);

        GameObject information = Obj("InputInformation");
        title.Text_Agency = Add<Text>("Text_Agency");
        title.inputField_Agency = Add<InputField>("InputField_Agency");
        title.inputField_SchPart = Add<InputField>("InputField_SchPart");
        title.inputField_SchNum = Add<InputField>("InputField_SchNum");
        title.inputField_Name = Add<InputField>("InputField_Name");
        // School years are labelled "1" to "6", so dropdown value 2 means year 3.
        title.dropDown_SchYear = Choices("Dropdown_SchYear", 6, 1);
        // These three dropdowns start with no options.
        title.dropDown_SchPart = Add<Dropdown>("Dropdown_SchPart");
        title.dropDown_SchNum = Add<Dropdown>("Dropdown_SchNum");
        title.dropDown_Gender = Add<Dropdown>("Dropdown_Gender");
        title.dropDown_Gender.options.Add(new Dropdown.OptionData("남"));
        title.dropDown_Gender.options.Add(new Dropdown.OptionData("여"));
        UIButton("Button_Ok", title.ClickInformationInput);
        Tween("InputInformation_MoveOut", information, title.StartIntroCartoon);

        CommonPopup(title.ClickPopupClose);
        // This Find needs CommonPopup to have run first, since that is where "PopupWindow" is
        // made.
        title.objPopupWindow = GameObject.Find("PopupWindow");
        Tween("BlackBoard_FadeIn", Obj("BlackBoard"), title.StartGameContinue);
    }

    // The common popup: its message, and its close button.
    static void CommonPopup(UnityEngine.Events.UnityAction close)
    {
        PopupWindow_Select popup = Add<PopupWindow_Select>("PopupWindow");
        popup.textMessage = Add<Text>("PopupWindow_Text");
        PopupClose("Button_PopupClose", "CommonPopup_FadeIn", close);
    }

    static void Intro()
    {
        IntroMain main = MainCamera().AddComponent<IntroMain>();
        main.objSlot = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each of the four slots is 5 by 3.5 and holds twenty pages named
            // "Cartoon_<page>_<slot>", so page 3 of slot 2 is "Cartoon_3_2".
            main.objSlot[i] = Picture("Cartoon_" + (i + 1), "Cartoon_blank", 0, 0, 0, 5, 3.5f);
            Intro slot = main.objSlot[i].AddComponent<Intro>();
            slot.currentSlot = i + 1;
            slot.sprCartoons = new Sprite[20];
            for (int page = 0; page < 20; page++)
                slot.sprCartoons[page] = Spr("Cartoon_" + page + "_" + (i + 1));
        }
        Tween("IntroCartoon_FadeIn", main.objSlot[0]);
        UIButton("Button_Next", main.NextScene);
        // The home button is made without an action; its listeners are added in order, first the
        // scale-out and then GotoHome.
        GameObject home = UIButton("Button_Home", null);
        IntroButton homeButton = home.AddComponent<IntroButton>();
        home.GetComponent<Button>().onClick.AddListener(homeButton.scaleOut);
        home.GetComponent<Button>().onClick.AddListener(main.GotoHome);
        Tween("IntroHomeButton_FadeIn", home);
        // When the black board finishes fading in, the next mini-game is loaded.
        Tween("BlackBoard_FadeIn", Obj("BlackBoard"), main.LoadMinigame);
        // the first page fades in as the scene opens
        OnStart(() =>
        {
            main.InitTypeIntro();
            DG.Tweening.DOTween.Play("IntroCartoon_FadeIn");
        });
    }

    static void TitleMini()
    {
        MainCamera();
        Title_Mini title = Picture("Title_Mini", "Title_Mini_blank").AddComponent<Title_Mini>();
        // The title's ten sprites are "Title_Mini_0" to "Title_Mini_9".
        title.sprTitle = Sprs("Title_Mini", 10);
        Tween("BlackBoard_FadeIn", Obj("BlackBoard"), title.StartIntroCartoon);
    }

    static void TestPage()
    {
        TestPage page = MainCamera().AddComponent<TestPage>();
        // Packages are labelled "1" to "3".
        page.dropDown_Package = Choices("Dropdown_Package", 3, 1);
        // Both listeners ignore the new value and let the page read its controls itself.
        page.dropDown_Package.onValueChanged.AddListener(value => page.Changed_Dropbox());
        page.toggle_Network = Add<Toggle>("Toggle_Network");
        page.toggle_Network.onValueChanged.AddListener(isOn => page.Changed_Toggle());
        // The loop makes cartoon buttons 0 to 11, game buttons 1 to 11 and bridge buttons 2 to 11,
        // each with its own captured index.
        for (int i = 0; i <= 11; i++)
        {
            int index = i;
            UIButton("Button_Cartoon_" + i, () => page.Click_Cartoons(index));
            if (i > 0)
                UIButton("Button_Game_" + i, () => page.Click_Games(index));
            if (i > 1)
                UIButton("Button_Bridge_" + i, () => page.Click_Bridge(index));
        }
        // the page after the seventh game, Bridge, which package 1 skips
        page.btn_bridge_ver2 = GameObject.Find("Button_Bridge_8");
        UIButton("Button_Exit", page.Click_Exit);
    }

    static void BridgePage()
    {
        BridgePage page = MainCamera().AddComponent<BridgePage>();
        Bridge_Stage stage = Add<Bridge_Stage>("BridgeStage");
        page.objBridgeStage = stage.gameObject;
        stage.objLocation = Picture("Location", "Stage_location");
        stage.objStage = new GameObject[10];
        stage.stageNumber = new BridgeStageNumber[10];
        for (int i = 0; i < 10; i++)
        {
            // The ten stages stand one unit apart, from x -4.5 to 4.5; each bridge is below at y
            // -1 and each number above at y 1.
            stage.objStage[i] = BridgeImage("Stage_" + (i + 1), "Stage_" + (i + 1) + "_on", i * 1.0f - 4.5f, 0).gameObject;
            Bridge_Slot slot = stage.objStage[i].AddComponent<Bridge_Slot>();
            slot.objBridge = BridgeImage("Bridge_" + (i + 1), "Bridge_" + (i + 1) + "_on", i * 1.0f - 4.5f, -1).gameObject;
            BridgeStageNumber number = Picture("StageNumber_" + (i + 1), "StageNumber_" + (i + 1) + "_off", i * 1.0f - 4.5f, 1).AddComponent<BridgeStageNumber>();
            number.spriteRenderer = number.GetComponent<SpriteRenderer>();
            // Every stage number holds all ten off and on sprites, and number picks among them.
            number.sprOffNumber = Sprs("StageNumber_off", 10);
            number.sprOnNumber = Sprs("StageNumber_on", 10);
            number.number = i + 1;
            stage.stageNumber[i] = number;
            // Stages go under BridgeStage, and each bridge and number goes under its own stage.
            stage.objStage[i].transform.SetParent(stage.transform);
            slot.objBridge.transform.SetParent(stage.objStage[i].transform);
            number.transform.SetParent(stage.objStage[i].transform);
        }
        // The 2-cut cartoon has 2 cuts of 6 images each, and the 3-cut cartoon has 3 cuts of 2
        // images each.
        page.objBridgeCartoon_Cut = new[] { BridgeCartoon("BridgeCartoon_2Cut", 2, 6), BridgeCartoon("BridgeCartoon_3Cut", 3, 2) };
        Tween("BridgePage_2Cut_FadeIn", page.objBridgeCartoon_Cut[0]);
        Tween("BridgePage_3Cut_FadeIn", page.objBridgeCartoon_Cut[1]);
        Tween("BridgePage_4Cut_FadeIn", Picture("BridgeCartoon_4Cut", "BridgeCartoon_4Cut"));
        // The stage-clear fade lasts 1 s instead of the default 0.5 s, then calls StageClearOn.
        Tween("BridgePage_StageClear", Picture("StageClear", "StageClear"), page.StageClearOn, 1f);
        Tween("IntroButton_ScaleUp", UIButton("Button_Next", page.LoadIntroCartoon));
        // StageClear runs once the scene-start fade of 0.5 s completes.
        OnStart(page.StageClear, 0.5f);
    }

    static Bridge_Image BridgeImage(string name, string sprite, float x, float y)
    {
        // The renderer starts on "<name>_off", while sprImage holds only the one sprite passed in,
        // such as "Stage_1_on".
        Bridge_Image image = Picture(name, name + "_off", x, y).AddComponent<Bridge_Image>();
        image.spriteRenderer = image.GetComponent<SpriteRenderer>();
        image.sprImage = new[] { Spr(sprite) };
        return image;
    }

    static GameObject BridgeCartoon(string name, int cuts, int images)
    {
        Bridge_Cartoon cartoon = Add<Bridge_Cartoon>(name);
        cartoon.cutNumber = cuts;
        cartoon.objCut = new GameObject[cuts];
        for (int i = 0; i < cuts; i++)
        {
            // Each cut starts on the blank picture and holds its images, for example
            // "BridgeCartoon_3Cut_cut2_1".
            Bridge_Image cut = Picture(name + "_" + (i + 1), name + "_blank").AddComponent<Bridge_Image>();
            cut.spriteRenderer = cut.GetComponent<SpriteRenderer>();
            cut.sprImage = Sprs(name + "_cut" + (i + 1), images);
            cartoon.objCut[i] = cut.gameObject;
        }
        return cartoon.gameObject;
    }

    static void RestTime()
    {
        RestTime rest = MainCamera().AddComponent<RestTime>();
        Picture("RestTime", "RestTime");
        UIButton("Button_Next", rest.StartNextMinigameTitle);
    }

    static void EndPage()
    {
        EndPage page = MainCamera().AddComponent<EndPage>();
        string[] names = { "Button_Cartoons", "Button_Home", "Button_Quit" };
        page.objButtons = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            int type = i;
            // The captured type is 0 for Cartoons, 1 for Home and 2 for Quit, in the order of
            // names.
            page.objButtons[i] = UIButton(names[i], () => page.ClickButtons(type));
        }
        // The end page's buttons act only after the black board finishes fading in.
        Tween("BlackBoard_FadeIn", Obj("BlackBoard"), page.StartButtonExecute);
    }
}
