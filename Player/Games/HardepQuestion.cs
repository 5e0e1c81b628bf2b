// The Player's "HardepQuestion" scene: game 2.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds game 2: two question boards, three question texts, five image buttons with matching
    /// text buttons, and a tutorial that marks answers with point lines and O or X.
    /// </summary>
    static void HardepQuestion()
    {
        HardepQuestion game = MainCamera().AddComponent<HardepQuestion>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.objQuestionBoard = new GameObject[2];
        game.objQuestionText = new Text[3];
        for (int i = 0; i < 2; i++)
        {
            // The two boards are placed at x -2 and 2.
            game.objQuestionBoard[i] = Picture("QuestionBoard_" + (i + 1), "Hardep_Board_1_" + (i + 1), i * 4 - 2, 1.5f, 0, 3, 3);
            game.objQuestionBoard[i].AddComponent<HardepQuestionBoard>().sprBoard = Sprs("Hardep_Board_" + (i + 1), 4, 3, 3);
        }
        for (int i = 0; i < 3; i++)
        {
            // The three texts are placed at x -2, 0 and 2.
            game.objQuestionText[i] = Add<Text>("QuestionText_" + (i + 1), i * 2 - 2, 1.5f);
            // From() makes each text fade in from alpha 0 to its own alpha. All three share one
            // id, so playing that id shows them together. The tween is paused and kept for reuse.
            game.objQuestionText[i].DOFade(0, 0.5f).From().SetId("HardepTextFadeIn").SetAutoKill(false).Pause();
        }
        GameObject textButtons = Obj("Hardep_TextButtons");
        game.objImageButton = new GameObject[5];
        game.objTextButton = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int number = i + 1;
            // The image buttons are placed at x -4.4, -2.05, 0.3, 2.65 and 5.0.
            HardepImageButton picture = Picture("ImageButton_" + number, "Hardep_Picture_0_" + number, i * 2.35f - 4.4f, -3.39f, 0, 1.5f, 1.5f).AddComponent<HardepImageButton>();
            picture.numberButton = number;
            picture.sprButton = new Sprite[9];
            for (int s = 0; s < 9; s++)
                picture.sprButton[s] = Spr("Hardep_Picture_" + s / 3 + "_" + number + "_" + new[] { "idle", "hover", "pressed" }[s % 3], 1.5f, 1.5f);
            picture.gameObject.AddComponent<BoxCollider2D>();
            picture.gameObject.AddComponent<AudioSource>();
            game.objImageButton[i] = picture.gameObject;
            game.objTextButton[i] = UIButton("TextButton_" + number, () => game.checkCorrect(number));
            game.objTextButton[i].AddComponent<HardepTextButton>();
            // The text buttons go under Hardep_TextButtons, which the text-button fade-in tween
            // animates as one object.
            game.objTextButton[i].transform.SetParent(textButtons.transform);
        }

        GameObject tutorial = Tutorial();
        Hardep_Tutorial hardepTutorial = tutorial.AddComponent<Hardep_Tutorial>();
        hardepTutorial.objQuestionBoard = game.objQuestionBoard;
        hardepTutorial.objAnswerButton = game.objImageButton;
        hardepTutorial.objPointLine_Q = Obj("PointLine_Q", 15, 0, 10);
        // PointLine adds its sprite only when the object has none, then adds the TutorialBlank.
        PointLine(hardepTutorial.objPointLine_Q, TutorialBlank.MinigameType.HardepQuestion);
        hardepTutorial.objTutorial_O = Picture("Tutorial_O", "Tutorial_O", 15, 0);
        hardepTutorial.prefabPointLine_A = Engine.MakePrefab("PointLine_A");
        PointLine(hardepTutorial.prefabPointLine_A, TutorialBlank.MinigameType.HardepQuestion);
        hardepTutorial.prefabTutorial_X = Prefab("Tutorial_X", "Tutorial_X");
        hardepTutorial.prefabFinger = FingerPrefab();

        // During the tutorial this fade-in starts it. Afterwards it enables the buttons and starts
        // the timer.
        Tween("HardepFadeIn", Obj("Hardep_Questions"), AfterFadeIn(tutorial, hardepTutorial.StartTutorial, () =>
        {
            game.SetEnableButtons(true);
            timer.StartTimer();
        }));
        Tween("HardepFadeOut", Obj("Hardep_Answers"), game.nextStage);
        Tween("HardepImageButtonFadeIn", Obj("Hardep_ImageButtons"));
        Tween("HardepTextButtonFadeIn", textButtons);
        Tween("Hardep_Tutorial_OX_FadeOut", Obj("Hardep_Tutorial_OX"), hardepTutorial.ReturnButtonOrder);
        // Both the tutorial card's end and Ready call StartStage. Time-over calls nextStage, the
        // same as the answers' fade-out.
        GameFlow(tutorial, Loading_SendData.MinigameType.HardepQuestion, game.StartStage, game.StartTutorialEnd_ReadyIn, game.StartStage, game.nextStage, null, hardepTutorial.CallbackBlank);
    }
}
