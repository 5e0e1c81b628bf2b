// The Player's "AvoidFireball" scene: game 5.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds game 5: four fireball columns, each with an answer button below it, a flying carpet,
    /// and the tutorial that reuses the game's question box, question text and buttons.
    /// </summary>
    static void AvoidFireball()
    {
        AvoidFireball game = MainCamera().AddComponent<AvoidFireball>();
        // The timer object is stored on the game, and its TitleTimeBar is kept so the play
        // callback of the question-box fade-in can start it.
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.audioClip = new[] { new AudioClip("AvoidFireball_Fly"), new AudioClip("AvoidFireball_Fire") };
        Add<AvoidScroll>("Sky", 0, 0, 5).gameObject.AddComponent<MeshRenderer>();
        Add<AvoidCloudScroll>("Cloud", 0, 0, 4).gameObject.AddComponent<MeshRenderer>();
        game.objQuestionText = Obj("QuestionText", 0, 1.84f);
        game.objQuestionText.AddComponent<RectTransform>().localPosition = new Vector3(0, 1.84f, 0);
        game.objQuestionText.AddComponent<Text>().fontSize = 40;
        game.objQuestionText.AddComponent<Canvas>();
        game.objQuestionBox = Picture("QuestionBox", "AvoidFireball_QuestionBox", 0, 1.84f);
        game.objFireball = new GameObject[4];
        game.objButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // This copies the 1-based number on each pass, so each button's lambda keeps its own
            // value (1 to 4) instead of the loop variable.
            int number = i + 1;
            // Column x is i*3 - 4.5, which gives -4.5, -1.5, 1.5 and 4.5. Fireball i and button i
            // share that x.
            float x = i * 3 - 4.5f;
            game.objFireball[i] = Picture("Fireball_" + number, "AvoidFireball_Fireball", x, 4.5f);
            game.objFireball[i].tag = "fireball";
            game.objFireball[i].AddComponent<CircleCollider2D>().radius = 0.5f;
            game.objFireball[i].AddComponent<AVoidFireballObj>();
            game.objButton[i] = UIButton("AvoidButton_" + number, () => game.OnButtonClick(number));
            game.objButton[i].transform.position = new Vector3(x, -0.5f, 0);
        }
        GameObject carpet = Picture("FlyCarpet", "AvoidFireball_Carpet", 0, -3, 0, 1.5f, 1);
        carpet.AddComponent<BoxCollider2D>();
        carpet.AddComponent<Animator>();
        carpet.AddComponent<AudioSource>();
        carpet.AddComponent<AudioSource>();
        carpet.AddComponent<AvoidCarpet>().audioClip = new[] { new AudioClip("AvoidFireball_Success"), new AudioClip("AvoidFireball_Damage") };
        game.objFlyCarpet = carpet;

        GameObject tutorial = Tutorial();
        AvoidFireball_Tutorial avoidTutorial = tutorial.AddComponent<AvoidFireball_Tutorial>();
        avoidTutorial.objPointLine_1 = PointLine(Obj("PointLine_1", 15, 0), TutorialBlank.MinigameType.AvoidFireball).gameObject;
        avoidTutorial.objTutorial_7 = Picture("Tutorial_7", "AvoidFireball_Tutorial_7", 15, 0);
        avoidTutorial.objQuestion = game.objQuestionText;
        avoidTutorial.objQuestionLine = Picture("QuestionLine", "AvoidFireball_QuestionLine", 0, 1.84f);
        avoidTutorial.objQuestionBox = game.objQuestionBox;
        avoidTutorial.objQuestion_Button = Obj("QuestionButtons");
        avoidTutorial.objQuestion_Button.AddComponent<Canvas>();
        avoidTutorial.objButtons = game.objButton;
        avoidTutorial.prefabFinger = FingerPrefab();

        Tween("AVoidFadeIn", Obj("AvoidQuestion"));
        // While the tutorial runs, this fade-in goes on to StartTutorial. Once Tutorial_End_FadeIn
        // has set isTutorialOver, it enables the buttons and starts the title timer instead.
        Tween("AVoidQuestionBoxFadeIn", Obj("AvoidQuestionBox"), AfterFadeIn(tutorial, avoidTutorial.StartTutorial, () =>
        {
            game.ButtonEnable();
            timer.StartTimer();
        }));
        Tween("AvoidButtonFadeOut", Obj("AvoidButtons"));
        // longer than the fireballs' fall, which the next stage puts back
        Tween("AVoidFadeOut", Obj("AvoidQuestion_Out"), game.nextStage, 1.5f);
        // The tutorial card's end sets up the tutorial and then starts the stage. Tutorial end
        // restores the button order before the ready tween. Ready starts the stage, and time-over
        // drops the fireballs. popupClose is null, so closing the time-over popup adds nothing.
        GameFlow(tutorial, Loading_SendData.MinigameType.AvoidFireball, () =>
        {
            avoidTutorial.SetTutorial();
            game.StartStage();
        }, () =>
        {
            avoidTutorial.ReturnButtonOrder();
            game.StartTutorialEnd_ReadyIn();
        }, game.StartStage, game.startFirball, null, avoidTutorial.CallbackBlank);
    }
}
