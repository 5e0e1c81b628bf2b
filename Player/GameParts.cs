// The parts that every game scene shares: title timer, tutorial object, common popup, the
// start, tutorial-end, ready and time-over tweens, and the loading popup.
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // Sees the TutorialTimer's PopupCloseEnableButton(false), so that the popup's close knows the
    // idle popup from the game's own time-over popup; and whether the tutorial has ended.
    class TutorialWatch : MonoBehaviour
    {
        public bool isOpen;
        public bool isTutorialOver;

        void PopupCloseEnableButton(bool isEnable)
        {
            isOpen = !isEnable;
        }
    }

    // The title timer with its watch hand.
    static GameObject TitleTimer()
    {
        TitleTimeBar timer = Picture("TitleTimer", "TitleTimer_Bar", 0, 4.5f).AddComponent<TitleTimeBar>();
        timer.watchHand = Picture("TitleTimer_WatchHand", "TitleTimer_WatchHand", -4.5f, 4.5f);
        return timer.gameObject;
    }

    // The tutorial object, with its idle timer and the timer that starts it.
    static GameObject Tutorial()
    {
        GameObject tutorial = Obj("Tutorial");
        tutorial.AddComponent<TutorialTimer>();
        tutorial.AddComponent<TutorialStart>();
        tutorial.AddComponent<TutorialWatch>();
        return tutorial;
    }

    static GameObject Prefab(string name, string sprite)
    {
        GameObject prefab = Engine.MakePrefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = Spr(sprite);
        return prefab;
    }

    static GameObject FingerPrefab()
    {
        return Prefab("Finger", "Finger_idle");
    }

    // A blinking point line that calls the game's tutorial back.
    static TutorialBlank PointLine(GameObject go, TutorialBlank.MinigameType type)
    {
        if (go.GetComponent<SpriteRenderer>() == null)
            go.AddComponent<SpriteRenderer>().sprite = Spr("PointLine");
        TutorialBlank blank = go.AddComponent<TutorialBlank>();
        blank.typeMinigame = type;
        return blank;
    }

    // What a stage's fade-in leads to: the tutorial's next step while it runs, the play after it.
    static TweenCallback AfterFadeIn(GameObject tutorial, TweenCallback tutorialStep, TweenCallback play)
    {
        return () =>
        {
            if (tutorial.GetComponent<TutorialWatch>().isTutorialOver)
                play();
            else if (tutorialStep != null)
                tutorialStep();
        };
    }

    // The tutorial's own popup, whose close goes on with the tutorial.
    static void TutorialPopup(UnityAction close)
    {
        Picture("CommonPopup2", "CommonPopup2");
        PopupClose("Button_PopupClose2", "CommonPopup_FadeIn2", close);
    }

    // The tutorial card shows for TutorialStart's time, then tutorialStart; Tutorial_End_FadeIn
    // leads to tutorialEnd, ReadyIn to readyIn, TimeOver to timeOver, the tutorial's blackboard
    // fade-out to blackboardOut. The common popup's close calls the tutorial's
    // PopupCloseEnableButton(true) and restarts the idle timer after the idle popup, and
    // popupClose after the game's own time-over popup.
    static void GameFlow(GameObject tutorial, Loading_SendData.MinigameType type, TweenCallback tutorialStart,
        TweenCallback tutorialEnd, TweenCallback readyIn, TweenCallback timeOver, UnityAction popupClose = null, TweenCallback blackboardOut = null)
    {
        Tween("Tutorial_Start_FadeOut", Picture("Tutorial_Start", "Tutorial_Start"), tutorialStart);
        OnStart(tutorial.GetComponent<TutorialStart>().StartTimer);
        Tween("Tutorial_Blackboard_FadeOut", Picture("Tutorial_Blackboard", "Tutorial_Blackboard"), blackboardOut);
        Tween("Tutorial_End_FadeIn", Picture("Tutorial_End", "Tutorial_End"), () =>
        {
            tutorial.GetComponent<TutorialWatch>().isTutorialOver = true;
            tutorialEnd();
        });
        Tween("ReadyIn", Picture("Ready", "Ready"), readyIn);
        Tween("TimeOver", Picture("TimeOver", "TimeOver"), timeOver, 1.5f);

        Picture("CommonPopup", "CommonPopup");
        PopupClose("Button_PopupClose", "CommonPopup_FadeIn", () =>
        {
            if (tutorial.GetComponent<TutorialWatch>().isOpen)
            {
                tutorial.SendMessage("PopupCloseEnableButton", true);
                tutorial.GetComponent<TutorialTimer>().StartTimer();
            }
            else if (popupClose != null)
            {
                popupClose();
            }
        });

        Loading_SendData loading = Add<Loading_SendData>("LoadingWindow");
        loading.typeMinigame = type;
        Add<Text>("PopupText").text = "결과를 보내는 중...";
        Tween("LoadingPopup_FadeIn", loading.gameObject, loading.StartSendData);
        Tween("LoadingPopup_FadeOut", Obj("LoadingPopup"), loading.LoadBridgePage);
    }
}
