// The Player's "Bridge" scene: game 7.
using DG.Tweening;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds game 7 from prefabs for slot, block and hurdle, three next-block previews, start and
    /// end blocks, and a tutorial led by speech bubbles and point lines.
    /// </summary>
    static void Bridge()
    {
        Bridge game = MainCamera().AddComponent<Bridge>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.bridgeSlot = Prefab("Bridge_Slot", "Bridge_Slot");
        // This replaces the sprite that Prefab set with one made with the extra 0.7 arguments.
        game.bridgeSlot.GetComponent<SpriteRenderer>().sprite = Spr("Bridge_Slot", 0.7f, 0.7f);
        game.bridgeSlot.tag = "slot";
        game.bridgeSlot.AddComponent<BoxCollider2D>();
        game.bridgeSlot.AddComponent<BridgeSlot>();
        // the block tray, where the next block to place waits
        game.bridgeBlock = Prefab("Bridge_Block", "Bridge_Block");
        game.bridgeBlock.transform.position = new Vector3(-3.59f, 0.21f, 0);
        game.bridgeBlock.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        game.bridgeBlock.AddComponent<AudioSource>();
        BridgeBlock block = game.bridgeBlock.AddComponent<BridgeBlock>();
        block.sprBlock = Sprs("Bridge_Block", 7);
        block.sprConnectBlock = Sprs("Bridge_Block_Connect", 7);
        block.audioClip = new[] { new AudioClip("Bridge_Pick"), new AudioClip("Bridge_Set") };
        game.bridgeHurdle = Prefab("Bridge_Hurdle", "Bridge_Hurdle");
        game.bridgeNextBlock = new GameObject[3];
        // The three previews are stacked at x -5.5, at y 1.5, 0.5 and -0.5.
        for (int i = 0; i < 3; i++)
        {
            game.bridgeNextBlock[i] = Picture("NextBlock_" + (i + 1), "Bridge_Block_0", -5.5f, 1.5f - i);
            game.bridgeNextBlock[i].AddComponent<BridgeNextBlock>().sprBlock = Sprs("Bridge_Block", 7);
        }
        game.bridgeStartBlock = Picture("StartBlock", "Bridge_Start_0", -2.8f, 1.05f, 10);
        game.bridgeStartBlock.AddComponent<BridgeStartBlock>().sprBlock = Sprs("Bridge_Start", 2);
        game.bridgeEndBlock = Picture("EndBlock", "Bridge_End_0", 2.8f, -2.45f, 10);
        game.bridgeEndBlock.AddComponent<BridgeEndBlock>().sprBlock = Sprs("Bridge_End", 2);

        GameObject tutorial = Tutorial();
        Bridge_Tutorial bridgeTutorial = tutorial.AddComponent<Bridge_Tutorial>();
        bridgeTutorial.objStartBlock = game.bridgeStartBlock;
        bridgeTutorial.objEndBlock = game.bridgeEndBlock;
        bridgeTutorial.objBackBoard = Picture("BackBoard", "Bridge_BackBoard", 0, 0, 11, 5, 5);
        bridgeTutorial.objPointLine_1 = PointLine(Obj("PointLine_1", 15, 0), TutorialBlank.MinigameType.Bridge).gameObject;
        // the start and end blink together: one of them calls back
        bridgeTutorial.objPointLine_2 = PointLine(Obj("PointLine_2", 15, 0), TutorialBlank.MinigameType.Bridge).gameObject;
        bridgeTutorial.objPointLine_2.GetComponent<TutorialBlank>().isEnableCallback = false;
        bridgeTutorial.objPointLine_3 = PointLine(Obj("PointLine_3", 15, 0), TutorialBlank.MinigameType.Bridge).gameObject;
        bridgeTutorial.objFinger = Picture("Finger", "Finger_idle", 10, 0);
        bridgeTutorial.objFinger.AddComponent<TutorialFinger2>().sprFinger = new[] { Spr("Finger_idle"), Spr("Finger_touch") };
        bridgeTutorial.objSpeechBubble = new GameObject[6];
        for (int i = 0; i < 6; i++)
            bridgeTutorial.objSpeechBubble[i] = Picture("SpeechBubble_" + (i + 1), "Bridge_Bubble_" + (i + 1), 10, 3);
        // Bubbles 1, 2, 4, 5 and 6 each call the tutorial back 1.5 s after their fade-out tween
        // starts. Bubble 3 gets no tween here. Bubble 4 also gets a fade-in tween.
        foreach (int bubble in new[] { 1, 2, 4, 5, 6 })
            Tween("Bridge_TutorialBubble" + bubble + "_FadeOut", Obj("Bubble" + bubble + "_Out"), bridgeTutorial.CallbackBlank).SetDelay(1.5f);
        Tween("Bridge_TutorialBubble4_FadeIn", Obj("Bubble4_In"));
        // The tutorial popup's close uses the same CallbackBlank, so closing it moves the tutorial
        // on.
        TutorialPopup(bridgeTutorial.CallbackBlank);

        foreach (string map in new[] { "6x", "8x" })
        {
            // With a null tutorial step, a map fade-in does nothing during the tutorial. After the
            // tutorial it only starts the timer. Each map's fade-out moves to the next stage.
            Tween("BridgeMap" + map + "FadeIn", Obj("BridgeMap" + map), AfterFadeIn(tutorial, null, timer.StartTimer));
            Tween("BridgeMap" + map + "FadeOut", Obj("BridgeMap" + map + "_Out"), game.nextStage);
        }
        Tween("BridgeHurdleFadeIn", Obj("BridgeHurdles"));
        Tween("BlockSlotFadeOut", Obj("BridgeBlockSlots"));
        // Good leads to ObjectFadeOut, which is also the time-over callback. A cleared stage and a
        // timed-out one therefore leave the same way.
        Tween("GoodFadeIn", Picture("Good", "Good"), game.ObjectFadeOut);
        GameFlow(tutorial, Loading_SendData.MinigameType.Bridge, () =>
        {
            // The tutorial card's end prepares the tutorial stage and starts it before the
            // tutorial is set up and run.
            game.StartTutorialStage();
            game.StartStage();
            bridgeTutorial.SetTutorial();
            bridgeTutorial.StartTutorial();
        }, game.StartTutorialEndReadyIn, game.StartStage, game.ObjectFadeOut, null, bridgeTutorial.CallbackBlank);
    }
}
