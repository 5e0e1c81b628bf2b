// The Player's "LostMemory" scene: game 10.
using DG.Tweening;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds game 10: three tiers of cartoon pieces and slots, a dimmed OK button, and a tutorial
    /// that uses the first tier's pieces.
    /// </summary>
    static void LostMemory()
    {
        LostMemory game = MainCamera().AddComponent<LostMemory>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.audioClip = new[] { new AudioClip("LostMemory_Pick"), new AudioClip("LostMemory_Set") };
        game.objButton = UIButton("Button", game.checkCorrect);
        game.objButton.AddComponent<DreamButton>();
        game.objButton.transform.position = new Vector3(4.576f, -3.9f, 0);
        // The OK button starts at alpha 0.2 and cannot be pressed.
        game.objButton.GetComponent<CanvasGroup>().alpha = 0.2f;
        game.objButton.GetComponent<CanvasGroup>().interactable = false;
        game.objCartoonT = new GameObject[3];
        game.objSlotT = new GameObject[3];
        // For tiers 1 to 3: slot counts, sprite-set counts and slot widths.
        int[] slots = { 4, 6, 8 };
        int[] stages = { 5, 3, 2 };
        float[] width = { 2, 1.3f, 1 };
        for (int t = 0; t < 3; t++)
        {
            game.objCartoonT[t] = Obj("Cartoon_T" + (t + 1));
            game.objSlotT[t] = Obj("Slot_T" + (t + 1));
            // Slots span ten units centred on 0. With 4 slots, spacing is 2.5, so x is -3.75,
            // -1.25, 1.25 and 3.75.
            float spacing = 10.0f / slots[t];
            // the pieces first: a piece set on a slot is the one a click finds there
            for (int i = 0; i < slots[t]; i++)
            {
                string name = "Cartoon_T" + (t + 1) + "_" + (i + 1);
                // Pieces are 90% of their tier's slot width.
                GameObject piece = Picture(name, name, 0, 0, 10, width[t] * 0.9f, 1.2f);
                piece.AddComponent<BoxCollider2D>();
                MovePiece move = piece.AddComponent<MovePiece>();
                move.pieceNumber = i + 1;
                // slotType is the tier, numbered from 1.
                move.slotType = t + 1;
                move.sprCartoons = Sprs(name, stages[t], width[t] * 0.9f, 1.2f);
                piece.transform.SetParent(game.objCartoonT[t].transform);
            }
            for (int i = 0; i < slots[t]; i++)
            {
                string name = "Slot_T" + (t + 1) + "_" + (i + 1);
                GameObject slot = Picture(name, "LostMemory_Slot", -5 + spacing * (i + 0.5f), -2.6f, 20, width[t], 1.3f);
                slot.tag = "slot";
                slot.AddComponent<BoxCollider2D>();
                slot.AddComponent<SlotPiece>().slotNumber = i + 1;
                slot.transform.SetParent(game.objSlotT[t].transform);
            }
        }

        GameObject tutorial = Tutorial();
        LostMemory_Tutorial memoryTutorial = tutorial.AddComponent<LostMemory_Tutorial>();
        memoryTutorial.prefabPointLine = Engine.MakePrefab("PointLine");
        PointLine(memoryTutorial.prefabPointLine, TutorialBlank.MinigameType.LostMemory);
        memoryTutorial.objCartoon = new GameObject[4];
        for (int i = 0; i < 4; i++)
            memoryTutorial.objCartoon[i] = Engine.Find("Cartoon_T1_" + (i + 1));
        memoryTutorial.objSpeechBubble = new[] { Picture("SpeechBubble_1", "LostMemory_Bubble_1", 15, 0), Picture("SpeechBubble_2", "LostMemory_Bubble_2", 15, 0) };
        memoryTutorial.objFinger = Picture("Finger", "Finger_idle", 15, 0);
        memoryTutorial.objFinger2 = Picture("Finger2", "Finger_idle", 15, 0);
        memoryTutorial.objFinger2.AddComponent<TutorialFinger2>().sprFinger = new[] { Spr("Finger_idle"), Spr("Finger_touch") };
        Tween("LostMemory_SpeechBubble1_FadeOut", Obj("Bubble1_Out"), memoryTutorial.CallbackBlank).SetDelay(1.5f);
        Tween("LostMemory_SpeechBubble2_FadeOut", Obj("Bubble2_Out"), memoryTutorial.CallbackBlank).SetDelay(1.5f);
        Tween("LostMemoryFadeOut", Obj("LostMemory_Out"));
        GameFlow(tutorial, Loading_SendData.MinigameType.LostMemory, () =>
        {
            game.StartStage();
            memoryTutorial.SetTutorial();
            memoryTutorial.StartTutorial();
        }, () =>
        {
            // the tutorial's cartoons cleared away where the game goes on with them (packages 1 and 2)
            if (GameData.Instance.GetPackage() < 3)
                game.objButton.GetComponent<DreamButton>().fadeOut();
            // The question is created in every package, after the optional fade-out.
            game.TutorialCreateQuestion();
        }, () =>
        {
            // Ready starts the stage and the timer. Time-over goes to nextStage.
            game.StartStage();
            timer.StartTimer();
        }, game.nextStage, null, memoryTutorial.CallbackBlank);
    }
}
