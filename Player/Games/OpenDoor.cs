// The Player's "OpenDoor" scene: game 8.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void OpenDoor()
    {
        // The game component lives on the camera, and the timer's TitleTimeBar is kept in a local
        // so the second action given to AfterFadeIn below can start it, right after the number
        // buttons are enabled.
        OpenDoor game = MainCamera().AddComponent<OpenDoor>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        // the number prefab stands at the door's first cell, a cell in size
        game.DoorNumber = Prefab("DoorNumber", "OpenDoor_Number_0");
        // The start sprite, the slot and all thirteen number sprites share the 1.2 by 1.2 size, so
        // swapping the number's sprite keeps its size on the cell.
        game.DoorNumber.GetComponent<SpriteRenderer>().sprite = Spr("OpenDoor_Number_0", 1.2f, 1.2f);
        game.DoorNumber.transform.position = new Vector3(-0.68f, 0.97f, 10);
        // Sprs names these "OpenDoor_Number_0" to "OpenDoor_Number_12", so index 0 is the same
        // picture as the start sprite set above.
        game.DoorNumber.AddComponent<OpenDoorNumber>().sprNumber = Sprs("OpenDoor_Number", 13, 1.2f, 1.2f);
        game.DoorSlot = Prefab("DoorSlot", "OpenDoor_Slot");
        game.DoorSlot.GetComponent<SpriteRenderer>().sprite = Spr("OpenDoor_Slot", 1.2f, 1.2f);
        // The slot gets the "slot" tag and a BoxCollider2D, the same tag the StopEngine targets
        // carry.
        game.DoorSlot.tag = "slot";
        game.DoorSlot.AddComponent<BoxCollider2D>();
        game.DoorSlot.AddComponent<OpenDoorSlot>();
        // Index 0 is the row total and index 1 the column total; the row total shares the number's
        // y of 0.97, and the column total sits below the door at y -2.2.
        game.objTotalNumber = new[] { Add<Text>("TotalNumber_Row", 2.6f, 0.97f).gameObject, Add<Text>("TotalNumber_Column", 0.52f, -2.2f).gameObject };
        game.objNumberButton = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Buttons step 0.9 from x -3.6, so button 1 is at -3.6, button 5 at 0 and button 9 at
            // 3.6, all on y -3.2.
            GameObject button = Picture("NumberButton_" + (i + 1), "OpenDoor_Button", i * 0.9f - 3.6f, -3.2f, 0, 0.8f, 0.8f);
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<AudioSource>();
            OpenDoorButton numberButton = button.AddComponent<OpenDoorButton>();
            numberButton.sprButton = new Sprite[9];
            for (int s = 0; s < 9; s++)
                numberButton.sprButton[s] = Spr("OpenDoor_Button_tier" + s / 3 + "_" + new[] { "idle", "hover", "pressed" }[s % 3], 0.8f, 0.8f);
            numberButton.audioClip = new[] { new AudioClip("OpenDoor_Pick"), new AudioClip("OpenDoor_Set") };
            game.objNumberButton[i] = button;
        }

        GameObject tutorial = Tutorial();
        OpenDoor_Tutorial doorTutorial = tutorial.AddComponent<OpenDoor_Tutorial>();
        doorTutorial.objTutoback = Picture("TutoBack", "OpenDoor_TutoBack", 15, 0);
        doorTutorial.objPointLine = new GameObject[6];
        for (int i = 0; i < 6; i++)
            doorTutorial.objPointLine[i] = PointLine(Obj("PointLine_" + (i + 1), 15, 0), TutorialBlank.MinigameType.OpenDoor).gameObject;
        // the rows' and columns' lines call back; the pointer to the totals, and the first line, whose step the eye leads, do not
        doorTutorial.objPointLine[0].GetComponent<TutorialBlank>().isEnableCallback = false;
        doorTutorial.objPointLine[5].GetComponent<TutorialBlank>().isEnableCallback = false;
        doorTutorial.objPointLine[1].transform.position = new Vector3(0.52f, 0.97f, 0);
        doorTutorial.objPointLine[2].transform.position = new Vector3(-0.68f, -0.23f, 0);
        doorTutorial.objPointLine[1].SetActive(false);
        doorTutorial.objPointLine[2].SetActive(false);
        doorTutorial.objPlus = new GameObject[6];
        doorTutorial.objSpeechBubble = new GameObject[5];
        // There are six plus signs but only five bubbles, so the same loop fills both and the i <
        // 5 test keeps the sixth pass inside objSpeechBubble.
        for (int i = 0; i < 6; i++)
        {
            doorTutorial.objPlus[i] = Picture("Plus_" + (i + 1), "OpenDoor_Plus_" + (i + 1), 2.6f, 2.5f);
            doorTutorial.objPlus[i].SetActive(false);
            if (i < 5)
            {
                doorTutorial.objSpeechBubble[i] = Picture("SpeechBubble_" + (i + 1), "OpenDoor_Bubble_" + (i + 1), 0, 3.5f);
                doorTutorial.objSpeechBubble[i].SetActive(false);
            }
        }
        doorTutorial.objFinger = Picture("Finger", "Finger_idle", 10, 0);
        doorTutorial.objFinger.AddComponent<TutorialFinger2>().sprFinger = new[] { Spr("Finger_idle"), Spr("Finger_touch") };
        // The tutorial is given the third number button, "NumberButton_3".
        doorTutorial.objNumberButton = game.objNumberButton[2];
        doorTutorial.objTotalNumber = Obj("TotalNumbers");
        doorTutorial.objTotalNumber.AddComponent<Canvas>();
        doorTutorial.endPage = Picture("EndPage_Tutorial", "OpenDoor_Tutorial_EndPage");
        doorTutorial.endPage.SetActive(false);
        GameObject startPage = Picture("StartPage", "OpenDoor_Tutorial_StartPage");
        UIButton("Button_Skip", doorTutorial.SkipTutorial).transform.SetParent(startPage.transform);
        TutorialEye eye = Picture("TutorialEye", "OpenDoor_Eye", -2, 2.5f).AddComponent<TutorialEye>();
        // Both bubble fade-outs run 1.5 s after they are played and then call CallbackBlank, so
        // each one moves the tutorial on by itself.
        Tween("OpenDoor_Bubble_FadeOut", Obj("Bubble_Out"), doorTutorial.CallbackBlank).SetDelay(1.5f);
        Tween("OpenDoor_Bubble2_FadeOut", Obj("Bubble2_Out"), doorTutorial.CallbackBlank).SetDelay(1.5f);

        // The door's fade-in hands AfterFadeIn two actions: one sets up and starts the tutorial
        // and the eye's movement, and the other enables the number buttons and then starts the
        // timer.
        Tween("OpenDoorFadeIn", Obj("OpenDoor_Door"), AfterFadeIn(tutorial, () =>
        {
            doorTutorial.SetTutorial();
            doorTutorial.StartTutorial();
            eye.StartMoveEye(0.01f, 0.14f);
        }, () =>
        {
            game.SetEnableButtons();
            timer.StartTimer();
        }));
        // Tween builds these paused, so "Good" runs nextStage and "Retry" runs InitNumberButtons
        // only once something plays them by their ids.
        Tween("GoodFadeIn", Picture("Good", "Good"), game.nextStage);
        Tween("Retry_FadeIn", Picture("Retry", "OpenDoor_Retry"), game.InitNumberButtons);
        GameFlow(tutorial, Loading_SendData.MinigameType.OpenDoor, game.StartStage, game.TutorialStartReadyIn, game.StartStage, game.nextStage, null, doorTutorial.CallbackBlank);
    }
}
