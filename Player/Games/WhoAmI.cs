// The Player's "WhoAmI" scene: game 1.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void WhoAmI()
    {
        WhoAmI game = MainCamera().AddComponent<WhoAmI>();
        game.objTitleTimer = TitleTimer();
        game.objTopUIExplanText = Add<Text>("Text_Explan").gameObject;
        // The prompt is fixed text set once; nothing below changes it.
        game.objTopUIExplanText.GetComponent<Text>().text = "둘 중 내가 더 되고 싶은 모습을 선택하세요.";
        game.objButton_T1 = new GameObject[2];
        game.objWhoSlot_T1 = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The copy gives each listener its own index; a lambda that captured i would read the
            // loop's last value, 2, for both buttons.
            int index = i;
            // Buttons sit at x -2.5 and 2.5 on y -1, below their 3 by 3 pictures at y 0.5.
            float x = i == 0 ? -2.5f : 2.5f;
            game.objButton_T1[i] = UIButton("Button_T1_" + (i + 1), () => game.click_T1_Button(index));
            game.objButton_T1[i].transform.position = new Vector3(x, -1, 0);
            // Both buttons start disabled; SetEnableT1Button turns them on when the pictures have
            // moved in.
            game.objButton_T1[i].GetComponent<Button>().interactable = false;
            // "AB"[i] picks 'A' for the left picture and 'B' for the right one, so the sixteen
            // stage sprites run from "WhoAmI_Q0_A" to "WhoAmI_Q15_B".
            WhoAmIQuestionImage image = Picture("WhoSlot_T1_" + (i + 1), "WhoAmI_Q0_" + "AB"[i], x, 0.5f, 0, 3, 3).AddComponent<WhoAmIQuestionImage>();
            image.sprImage = new Sprite[16];
            for (int stage = 0; stage < 16; stage++)
                image.sprImage[stage] = Spr("WhoAmI_Q" + stage + "_" + "AB"[i], 3, 3);
            game.objWhoSlot_T1[i] = image.gameObject;
        }
        game.objButton_T1_Check = Picture("T1_Check", "WhoAmI_Check");
        game.objButton_T2 = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // This is a per-pass copy for the same reason as index above, holding the values 1 to
            // 6.
            int number = i + 1;
            game.objButton_T2[i] = UIButton("Button_T2_" + number, () => game.click_T2_Button(number), "WhoAmI_Job_" + number);
            // The grid has three columns at x -3, 0 and 3, with buttons 1 to 3 on y 1 and 4 to 6
            // on y -2; for example, i = 4 lands at (0, -2).
            game.objButton_T2[i].transform.position = new Vector3(i % 3 * 3 - 3, i < 3 ? 1 : -2, 0);
            game.objButton_T2[i].GetComponent<Button>().interactable = false;
        }
        game.objT2Number = new[] { Picture("T2Number_1", "WhoAmI_Number_1"), Picture("T2Number_2", "WhoAmI_Number_2") };

        GameObject tutorial = Tutorial();
        WhoAmI_Tutorial whoTutorial = tutorial.AddComponent<WhoAmI_Tutorial>();
        whoTutorial.objQuestionButton = game.objButton_T1[0];
        whoTutorial.objQuestionImages = game.objWhoSlot_T1;
        whoTutorial.prefabFinger = FingerPrefab();

        // The lambda below captures this flag, so "Tutorial_End_FadeIn" plays only on the first
        // completion of "Who_T1_FadeOut"; later completions only call nextStage.
        bool isTutorialAnswered = false;
        Tween("Who_T1_MoveIn", game.objWhoSlot_T1[0], () =>
        {
            game.SetEnableT1Button();
            whoTutorial.SetFinger();
        });
        Tween("Who_T1_FadeOut", game.objWhoSlot_T1[1], () =>
        {
            game.nextStage();
            if (!isTutorialAnswered)
            {
                isTutorialAnswered = true;
                DG.Tweening.DOTween.Play("Tutorial_End_FadeIn");
            }
        });
        Tween("Who_T1_Check", game.objButton_T1_Check);
        Tween("Who_T2_FadeIn", Obj("Who_T2"), game.SetEnableT2Button);
        Tween("Who_T2_Number1_FadeIn", game.objT2Number[0]);
        Tween("Who_T2_Number2_FadeIn", game.objT2Number[1]);
        Tween("Who_T2_FadeOut", Obj("Who_T2_Board"), game.nextStage);
        GameFlow(tutorial, Loading_SendData.MinigameType.WhoAmI, () => DG.Tweening.DOTween.Play("Who_T1_MoveIn"),
            game.StartTutorialEnd_ReadyIn, () =>
            {
                DG.Tweening.DOTween.Play("Who_T1_MoveIn");
                // The tween is kept after it completes (auto-kill is off), so Restart rewinds it
                // and runs the move-in again from its start.
                DG.Tweening.DOTween.Restart("Who_T1_MoveIn");
            }, null, game.PopupClose);
    }
}
