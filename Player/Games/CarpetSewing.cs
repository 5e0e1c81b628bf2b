// The Player's "CarpetSewing" scene: game 4.
using DG.Tweening;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Piece count per stage, index 0 being the tutorial. Nine entries match the nine stages the
    /// loops build.
    /// </summary>
    static readonly int[] carpetPieces = { 2, 10, 10, 10, 18, 14, 14, 18, 18 };

    // Slot and piece positions: the tutorial's where its fingers point, the stages' slots on the
    // left and pieces on the right, a unit apart.
    static Vector3 CarpetPlace(int stage, int i, bool isPiece)
    {
        // The tutorial stage has two fixed places of each kind. Piece 0 goes at (-2.52, -1, -1)
        // and piece 1 at (-0.88, -0.95, -1). Slot 0 goes at (3.84, 0.03, 0) and slot 1 at (4.0,
        // -2.38, 0).
        if (stage == 0)
            return isPiece ? new Vector3(i == 0 ? -2.52f : -0.88f, i == 0 ? -1 : -0.95f, -1) : new Vector3(i == 0 ? 3.84f : 4.0f, i == 0 ? 0.03f : -2.38f, 0);
        // Other stages use a grid five wide, with integer division for the row. For example, i = 7
        // gives piece (3, 1, -1) and slot (-3, 1, 0). Eighteen pieces fill rows at y 2, 1, 0 and
        // -1. Pieces are at z -1, in front of slots at z 0.
        return new Vector3((isPiece ? 1 : -5) + i % 5, 2 - i / 5, isPiece ? -1 : 0);
    }

    /// <summary>
    /// Builds game 4: nine boards, each with numbered slots and matching numbered pieces, a base
    /// image, and a two-piece tutorial on board 0.
    /// </summary>
    static void CarpetSewing()
    {
        CarpetSewing game = MainCamera().AddComponent<CarpetSewing>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.audioClip = new[] { new AudioClip("CarpetSewing_Pick"), new AudioClip("CarpetSewing_Set") };
        CarpetSewing_BaseImage baseImage = Picture("BaseImage", "CarpetSewing_Base_0", 0, 0, 1, 5, 4).AddComponent<CarpetSewing_BaseImage>();
        baseImage.sprImage = Sprs("CarpetSewing_Base", 9, 5, 4);
        game.objBaseImage = baseImage.gameObject;
        game.objPuzzleBoard = new GameObject[9];
        game.objCarpetPiece = new GameObject[9];
        // For each stage this builds a board, an empty holder for its pieces, and one slot and one
        // piece per number.
        for (int stage = 0; stage < 9; stage++)
        {
            // each board waits off the screen until it moves in with its slots
            game.objPuzzleBoard[stage] = Picture("PuzzleBoard_" + stage, "CarpetSewing_Board_" + stage, 0, 0, 1, 5, 4);
            game.objCarpetPiece[stage] = Obj("CarpetPiece_" + stage);
            for (int i = 0; i < carpetPieces[stage]; i++)
            {
                // Gives names like 04_12 for stage 4, i = 11. The tutorial looks up puzzle_00_01
                // and puzzle_00_02 by these names.
                string number = string.Format("{0:D2}_{1:D2}", stage, i + 1);
                GameObject slot = Picture("UI_carpetBack_" + number, "CarpetSewing_Slot_" + number, 0, 0, 0, 0.8f, 0.8f);
                slot.transform.position = CarpetPlace(stage, i, false);
                slot.tag = "slot";
                slot.AddComponent<BoxCollider2D>();
                slot.AddComponent<CarpetSewing_Slot>().slotNumber = i + 1;
                // The slot is placed before parenting. SetParent keeps world position, so the slot
                // keeps its place relative to the board and moves with it. Pieces go under their
                // own holder instead.
                slot.transform.SetParent(game.objPuzzleBoard[stage].transform);
                GameObject piece = Picture("puzzle_" + number, "CarpetSewing_Piece_" + number, 0, 0, 0, 0.8f, 0.8f);
                piece.transform.position = CarpetPlace(stage, i, true);
                piece.AddComponent<BoxCollider2D>();
                CarpetSewing_Piece carpetPiece = piece.AddComponent<CarpetSewing_Piece>();
                carpetPiece.pieceNumber = i + 1;
                // the tutorial's second piece, and every third piece of a stage, come turned
                carpetPiece.setRotate = stage == 0 ? (i == 0 ? CarpetSewing_Piece.AngleType.Basic : CarpetSewing_Piece.AngleType.Right180)
                    : (i % 3 == 2 ? CarpetSewing_Piece.AngleType.Right90 : CarpetSewing_Piece.AngleType.Basic);
                piece.transform.SetParent(game.objCarpetPiece[stage].transform);
            }
            // The board is moved only after its slots are attached, so they travel with it. Board
            // x is -30 - 15*stage, for example -60 for stage 2.
            game.objPuzzleBoard[stage].transform.position = new Vector3(-30 - 15 * stage, 0, 1);
        }

        GameObject tutorial = Tutorial();
        CarpetSewing_Tutorial sewingTutorial = tutorial.AddComponent<CarpetSewing_Tutorial>();
        sewingTutorial.objPuzzleBoard = game.objPuzzleBoard;
        sewingTutorial.objCarpetPiece = game.objCarpetPiece;
        // These lookups need the loop above to have already created the stage-0 pieces.
        sewingTutorial.puzzlePiece = new[] { Engine.Find("puzzle_00_01").GetComponent<CarpetSewing_Piece>(), Engine.Find("puzzle_00_02").GetComponent<CarpetSewing_Piece>() };
        sewingTutorial.objPointLine = new GameObject[4];
        for (int i = 0; i < 4; i++)
            sewingTutorial.objPointLine[i] = PointLine(Obj("PointLine_" + (i + 1), 15, 0), TutorialBlank.MinigameType.CarpetSewing).gameObject;
        // only the third point line calls the tutorial back: the bubbles lead the other steps
        sewingTutorial.objPointLine[0].GetComponent<TutorialBlank>().isEnableCallback = false;
        sewingTutorial.objPointLine[1].GetComponent<TutorialBlank>().isEnableCallback = false;
        sewingTutorial.objPointLine[3].GetComponent<TutorialBlank>().isEnableCallback = false;
        // Both first fingers start hidden; only Finger_1 gets TutorialFinger.
        sewingTutorial.objFinger1 = Picture("Finger_1", "Finger_idle", -2.52f, -1.5f);
        sewingTutorial.objFinger1.AddComponent<TutorialFinger>().sprFinger = new[] { Spr("Finger_idle"), Spr("Finger_touch") };
        sewingTutorial.objFinger1.SetActive(false);
        sewingTutorial.objFinger2 = Picture("Finger_2", "Finger_idle", -2.52f, -1.5f);
        sewingTutorial.objFinger2.SetActive(false);
        sewingTutorial.objFinger2_1 = Picture("Finger_2_1", "Finger_idle", 15, 0);
        sewingTutorial.objFinger2_2 = Picture("Finger_2_2", "Finger_idle", 15, 0);
        foreach (GameObject finger in new[] { sewingTutorial.objFinger2_1, sewingTutorial.objFinger2_2 })
            finger.AddComponent<TutorialFinger2>().sprFinger = new[] { Spr("Finger_idle"), Spr("Finger_touch") };
        sewingTutorial.objSpeechBubble = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            sewingTutorial.objSpeechBubble[i] = Picture("SpeechBubble_" + (i + 1), "CarpetSewing_Bubble_" + (i + 1), 0, 3.5f);
            sewingTutorial.objSpeechBubble[i].SetActive(false);
        }
        // Each listed bubble's fade-out calls the tutorial back after 1.5 s. Bubbles 07, 08 and 12
        // get no fade-out tween here.
        foreach (string bubble in new[] { "01", "02", "03", "04", "05", "06", "09", "10", "11" })
            Tween("Carpet_Bubble" + bubble + "_FadeOut", Obj("Bubble" + bubble + "_Out"), sewingTutorial.CallbackBlank).SetDelay(1.5f);
        foreach (string bubble in new[] { "01", "03", "09" })
            Tween("Carpet_Bubble" + bubble + "_FadeIn", Obj("Bubble" + bubble + "_In"));
        Tween("Carpet_Background_FadeIn", Picture("Carpet_Background", "CarpetSewing_Background"));

        for (int stage = 0; stage < 9; stage++)
        {
            // Each board slides from its parked x to local x 0 in 0.5 s. The tween is created
            // paused, named by stage, and kept after it completes, so it is not killed after one
            // run. Its end starts the tutorial until the tutorial ends, and after that enables
            // piece moving and the timer.
            game.objPuzzleBoard[stage].transform.DOLocalMoveX(0, 0.5f).SetId("BoardMoveIn_" + stage).SetAutoKill(false).Pause()
                .OnComplete(AfterFadeIn(tutorial, sewingTutorial.StartTutorial, () =>
                {
                    game.EnablePuzzleMove();
                    timer.StartTimer();
                }));
        }
        // Good leads to FadeOutPuzzle, the same call as time-over.
        Tween("GoodFadeIn", Picture("Good", "Good"), game.FadeOutPuzzle);
        // Tutorial end goes straight to nextStage here, and Ready to FadeInPuzzle. No
        // blackboardOut is given, so the blackboard fade-out has no callback.
        GameFlow(tutorial, Loading_SendData.MinigameType.CarpetSewing, () =>
        {
            sewingTutorial.SetTutorial();
            game.FadeInPuzzle();
        }, game.nextStage, game.FadeInPuzzle, game.FadeOutPuzzle);
    }
}
