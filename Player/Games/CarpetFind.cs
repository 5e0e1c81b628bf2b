// The Player's "CarpetFind" scene: game 3.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Makes count buttons for one stage. Each click passes its 1-based number. Buttons sit 2.4
    /// apart at y -1.6: two buttons go at x -2.26 and 0.14, four at -3.6, -1.2, 1.2 and 3.6. The
    /// sprite name is built from the stage and number, for example CarpetFind_3_2.
    /// </summary>
    static GameObject[] CarpetFindButtons(CarpetFind game, int stage, int count, System.Action<int> click)
    {
        GameObject[] buttons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            int number = i + 1;
            buttons[i] = UIButton("CarpetFind_Button_" + stage + "_" + number, () => click(number), "CarpetFind_" + stage + "_" + number);
            buttons[i].transform.position = new Vector3(i * 2.4f - (count == 2 ? 2.26f : 3.6f), -1.6f, 0);
            buttons[i].AddComponent<Canvas>();
        }
        return buttons;
    }

    /// <summary>
    /// Builds game 3: five button stages, four door lamps, a big door with an open sprite, OK and
    /// Cancel buttons, and a tutorial that runs on the stage-0 buttons.
    /// </summary>
    static void CarpetFind()
    {
        GameObject camera = MainCamera();
        CarpetFind game = camera.AddComponent<CarpetFind>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.audioClip = new[] { new AudioClip("CarpetFind_Door"), new AudioClip("CarpetFind_Correct") };
        AddEventSystem();
        game.objTopUIExplanText = Add<Text>("Text_Explan").gameObject;
        // The stage-0 buttons share clickButton_1 with stage 1, but they start non-interactable.
        // This relies on UIButton having given each one a CanvasGroup.
        game.objCarpetFindButton_0 = CarpetFindButtons(game, 0, 2, game.clickButton_1);
        foreach (GameObject button in game.objCarpetFindButton_0)
            button.GetComponent<CanvasGroup>().interactable = false;
        game.objCarpetFindButton_1 = CarpetFindButtons(game, 1, 4, game.clickButton_1);
        game.objCarpetFindButton_2 = CarpetFindButtons(game, 2, 4, game.clickButton_2);
        // Stages 3 and 4 both use clickButton_3.
        game.objCarpetFindButton_3 = CarpetFindButtons(game, 3, 4, game.clickButton_3);
        game.objCarpetFindButton_4 = CarpetFindButtons(game, 4, 4, game.clickButton_3);
        game.objCarpetFindLamps = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.objCarpetFindLamps[i] = Picture("DoorLamp_" + (i + 1), "CarpetFind_Lamp_off", i - 1.5f, 2);
            game.objCarpetFindLamps[i].AddComponent<CarpetFind_DoorLamp>().sprLamp = Sprs("CarpetFind_Lamp", 5);
        }
        game.objCarpetFindBigDoor = Picture("BigDoor", "CarpetFind_BigDoor", 0, 1, 0, 4, 4);
        game.objCarpetFindBigDoor.AddComponent<CarpetFind_Door>().sprOpenDoor = Spr("CarpetFind_BigDoor_open", 4, 4);
        game.objCarpetFindButton_Ok = UIButton("Button_Ok", game.checkCorrect);
        game.objCarpetFindButton_Cancel = UIButton("Button_Cancel", game.clickButton_restart);

        GameObject tutorial = Tutorial();
        CarpetFind_Tutorial findTutorial = tutorial.AddComponent<CarpetFind_Tutorial>();
        findTutorial.objPointLine_1 = PointLine(Obj("PointLine_1", 15, 0), TutorialBlank.MinigameType.CarpetFind).gameObject;
        findTutorial.objPointLine_2 = PointLine(Obj("PointLine_2", 15, 0), TutorialBlank.MinigameType.CarpetFind).gameObject;
        findTutorial.objPointLine_3 = PointLine(Obj("PointLine_3", 15, 0), TutorialBlank.MinigameType.CarpetFind).gameObject;
        findTutorial.objQuestionText = Obj("Tutorial_QuestionText");
        findTutorial.objQuestionText.AddComponent<Canvas>();
        findTutorial.objQuestionBoard = Picture("Tutorial_QuestionBoard", "CarpetFind_Tutorial_Board", 0, 3);
        // The tutorial points at the two stage-0 buttons themselves, not copies.
        findTutorial.objQuestionButton = game.objCarpetFindButton_0[0];
        findTutorial.objQuestionButton_2 = game.objCarpetFindButton_0[1];
        findTutorial.objOkButton = game.objCarpetFindButton_Ok;
        findTutorial.objCancelButton = game.objCarpetFindButton_Cancel;
        findTutorial.objTutorialButtonImage = Picture("Tutorial_ButtonImage", "CarpetFind_Tutorial_Doors", 0, -1.6f);
        findTutorial.prefabFinger = FingerPrefab();
        findTutorial.objBubbles = new[] { Picture("Bubble_1", "CarpetFind_Bubble_1"), Picture("Bubble_2", "CarpetFind_Bubble_2") };
        for (int i = 1; i <= 2; i++)
        {
            // Bubble i has a fade-in tween on its own picture. Its fade-out calls the tutorial
            // back after a 2 s delay.
            Tween("FindCarpet_Tutorial_Bubble_0" + i, findTutorial.objBubbles[i - 1]);
            Tween("FindCarpet_Tutorial_Bubble" + i + "_FadeOut", Obj("Bubble_" + i + "_Out"), findTutorial.CallbackBlank).SetDelay(2);
        }

        // which stage has faded in: the levers' time-over goes on through the door's own lamps
        int shownStage = 0;
        for (int stage = 0; stage <= 4; stage++)
        {
            // The copy lets each fade-in lambda keep its own stage number for shownStage.
            int current = stage;
            Tween("CarpetFind" + stage + "_FadeIn", Obj("CarpetFind" + stage), () =>
            {
                shownStage = current;
                // Stage 0's fade-in starts the tutorial. Stages 1 to 4 start the title timer.
                // Every stage's fade-out calls nextStage.
                if (current == 0)
                    findTutorial.StartTutorial();
                else
                    timer.StartTimer();
            });
            Tween("CarpetFind" + stage + "_FadeOut", Obj("CarpetFind" + stage + "_Out"), game.nextStage);
        }
        // The OK and Cancel buttons are enabled only when their 0.5 s fade-in finishes. Their
        // fade-outs have no callback.
        Tween("CarpetFind_ButtonOk_FadeIn", game.objCarpetFindButton_Ok, () => game.SetEnableOkButton(true), 0.5f, false);
        Tween("CarpetFind_ButtonCancel_FadeIn", game.objCarpetFindButton_Cancel, () => game.SetEnableCancelButton(true), 0.5f, false);
        Tween("CarpetFind_ButtonOk_FadeOut", Obj("Button_Ok_Out"), null, 0.5f, false);
        Tween("CarpetFind_ButtonCancel_FadeOut", Obj("Button_Cancel_Out"), null, 0.5f, false);
        // Both the tutorial card's end and Ready go to StartStageFadeIn. At time-over, stage 2
        // does not call StartStageFadeOut here; any other stage shown (for example 3) fades out.
        GameFlow(tutorial, Loading_SendData.MinigameType.CarpetFind, game.StartStageFadeIn, game.StartTutorialEnd_ReadyIn,
            game.StartStageFadeIn, () =>
            {
                if (shownStage != 2)
                    game.StartStageFadeOut();
            }, null, findTutorial.CallbackBlank);
    }
}
