// The Player's "FindAli" scene: game 6.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds game 6: three town pictures, four question pictures, O and X marks, seven hidden Ali
    /// pictures, and a tutorial with a find box and popup.
    /// </summary>
    static void FindAli()
    {
        FindAli game = MainCamera().AddComponent<FindAli>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.objStageObjects = new[] { Picture("FindAli_Stage_Tutorial", "FindAli_Town_0", 0, 0, 2, 10, 7),
            Picture("FindAli_Stage_1", "FindAli_Town_1", 0, 0, 2, 10, 7), Picture("FindAli_Stage_2", "FindAli_Town_2", 0, 0, 2, 10, 7) };
        game.objQuestions = new[] { Picture("FindAli_Question_0", "FindAli_Question_0", 5.5f, 3.5f),
            Picture("FindAli_Question_14", "FindAli_Question_1", 5.5f, 3.5f),
            Picture("FindAli_Question_5", "FindAli_Question_5", 5.5f, 3.5f), Picture("FindAli_Question_6", "FindAli_Question_6", 5.5f, 3.5f) };
        // Only the second question picture gets the four-image FindAli_Question14 component.
        game.objQuestions[1].AddComponent<FindAli_Question14>().sprImage = Sprs("FindAli_Question14", 4);
        game.objOX = new[] { Picture("FindAli_O", "FindAli_O", 15, 0), Picture("FindAli_X", "FindAli_X", 15, 0) };
        // Ali hidden in each stage's picture
        for (int stage = 0; stage <= 6; stage++)
        {
            // Stage 0 sits at (-0.3, -0.3). The others use x = stage*1.3 - 4 and y = stage%2*3 -
            // 2, so stage 1 is at (-2.7, 1), stage 2 at (-1.4, -2) and stage 6 at (3.8, -2).
            GameObject ali = Picture("Ali_" + stage, "FindAli_Ali_" + stage, stage == 0 ? -0.3f : stage * 1.3f - 4, stage == 0 ? -0.3f : stage % 2 * 3 - 2);
            ali.AddComponent<BoxCollider2D>();
            ali.AddComponent<FindAli_Correct>().stageNumber = stage;
        }

        GameObject tutorial = Tutorial();
        FindAli_Tutorial aliTutorial = tutorial.AddComponent<FindAli_Tutorial>();
        aliTutorial.objFindBox = Picture("FindBox", "FindAli_FindBox", 5.5f, 3.5f);
        aliTutorial.objQuestionAli = game.objQuestions[0];
        aliTutorial.objPointLine_1 = PointLine(Obj("PointLine_1", 15, 0), TutorialBlank.MinigameType.FindAli).gameObject;
        aliTutorial.objPointLine_2 = PointLine(Obj("PointLine_2", 15, 0), TutorialBlank.MinigameType.FindAli).gameObject;
        aliTutorial.prefabFinger = FingerPrefab();
        TutorialPopup(aliTutorial.CallbackBlank);

        Tween("FindAli_O_FadeIn", game.objOX[0]);
        // Only the X mark's fade-in turns moving back on; the O mark's has no callback.
        Tween("FindAli_X_FadeIn", game.objOX[1], game.EnablePuzzleMove);
        Tween("FindAli_Question_FadeOut", Obj("FindAli_Question_Out"));
        Tween("Tutorial_End_FadeOut", Obj("Tutorial_End_Out"));
        // The blackboard fade-in and time-over both lead to nextStage.
        Tween("Blackboard_FadeIn", Picture("Blackboard", "Blackboard"), game.nextStage);
        GameFlow(tutorial, Loading_SendData.MinigameType.FindAli, () =>
        {
            aliTutorial.SetTutorial();
            aliTutorial.StartTutorial();
        }, aliTutorial.ReturnButtonOrder, () =>
        {
            game.EnablePuzzleMove();
            timer.StartTimer();
        }, game.nextStage, null, aliTutorial.CallbackBlank);
    }
}
