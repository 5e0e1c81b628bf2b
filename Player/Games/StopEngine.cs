// The Player's "StopEngine" scene: game 9.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The tutorial's speech bubble that waits for the valve's click: a click of its mouse button
    // while the valve is on goes on with the tutorial, as the bubble's click event in the scene.
    class TutorialClick : MonoBehaviour
    {
        /// <summary>
        /// Both references are set by the builder below, and only on the first two speech bubbles.
        /// </summary>
        public StopEngine stopEngine;
        public StopEngine_Tutorial tutorial;

        void Update()
        {
            // GetMouseButtonDown is true only on the frame of the press, so one press moves the
            // tutorial on once; pressing the other button, or pressing while isEnable is off, does
            // nothing.
            if (stopEngine.isEnable && Input.GetMouseButtonDown(stopEngine.tutorialMouseButton))
                tutorial.CallbackBlank();
        }
    }

    /// <summary>
    /// A drop is 0.3 by 0.3 and starts at y 2.5 above its pipe; typeObject is 0 for oil and 1 for
    /// water.
    /// </summary>
    static GameObject EngineDrop(string name, int typeObject, float x)
    {
        GameObject drop = Prefab(name, "StopEngine_" + name);
        drop.GetComponent<SpriteRenderer>().sprite = Spr("StopEngine_" + name, 0.3f, 0.3f);
        drop.transform.position = new Vector3(x, 2.5f, 0);
        drop.AddComponent<BoxCollider2D>();
        // The circle's radius of 0.15 is half the drop's 0.3 width.
        drop.AddComponent<CircleCollider2D>().radius = 0.15f;
        drop.AddComponent<StopEngineObject>().typeObject = typeObject;
        return drop;
    }

    static void StopEngine()
    {
        StopEngine game = MainCamera().AddComponent<StopEngine>();
        TitleTimeBar timer = (game.objTitleTimer = TitleTimer()).GetComponent<TitleTimeBar>();
        game.audioClip = new[] { new AudioClip("StopEngine_Good"), new AudioClip("StopEngine_Bad") };
        // oil comes from the left pipe and belongs to the left valve, water to the right
        game.OilWater = new[] { EngineDrop("Oil", 0, -0.65f), EngineDrop("Water", 1, 0.65f) };
        game.objValve = new GameObject[2];
        game.objButton = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Targets share the drops' columns at x -0.65 and 0.65.
            float x = i == 0 ? -0.65f : 0.65f;
            GameObject target = Picture("Target_" + (i + 1), "StopEngine_Target", x, -2.34f, 0, 1, 1.2f);
            target.tag = "slot";
            target.AddComponent<BoxCollider2D>();
            target.AddComponent<CircleCollider2D>().radius = 0.25f;
            // Valves and mouse buttons stand three times farther out, at x -1.95 and 1.95; the
            // left valve's direction is -1 and the right one's is 1.
            game.objValve[i] = Picture("Valve_" + (i + 1), "StopEngine_Valve", x * 3, -0.64f);
            game.objValve[i].AddComponent<StopEngineValve>().direction = i == 0 ? -1 : 1;
            game.objButton[i] = Picture("MouseButton_" + (i + 1), "StopEngine_Mouse_" + i, x * 3, -3.02f);
            // Index 0 is the mouse-button picture and index 1 its pressed picture, for example
            // "StopEngine_Mouse_1_pressed".
            game.objButton[i].AddComponent<StopEngineButton>().sprButton = new[] { Spr("StopEngine_Mouse_" + i), Spr("StopEngine_Mouse_" + i + "_pressed") };
        }
        // The marks wait off to the side at x 15.
        game.objGood = Picture("Good_Mark", "StopEngine_Good", 15, 0);
        game.objBad = Picture("Bad_Mark", "StopEngine_Bad", 15, 0);
        game.objGreat = Picture("Great_Mark", "StopEngine_Great", 15, 0);
        StopEngineCombo combo = Picture("ComboBox", "StopEngine_Combo", 4, 2).AddComponent<StopEngineCombo>();
        // The combo number's Text sits at the box's own point, (4, 2).
        combo.objComboNumber = Add<Text>("ComboNumber", 4, 2).gameObject;
        game.objComboBox = combo.gameObject;

        GameObject tutorial = Tutorial();
        StopEngine_Tutorial engineTutorial = tutorial.AddComponent<StopEngine_Tutorial>();
        engineTutorial.objPointLine = new[] { PointLine(Obj("PointLine_1", 15, 0), TutorialBlank.MinigameType.StopEngine).gameObject,
            PointLine(Obj("PointLine_2", 15, 0), TutorialBlank.MinigameType.StopEngine).gameObject };
        // All three tutorial mice start at x 15; only the third gets a TutorialFinger, and that
        // finger's callback is switched off.
        engineTutorial.objMouse = new[] { Picture("Mouse_1", "StopEngine_TutorialMouse", 15, 0), Picture("Mouse_2", "StopEngine_TutorialMouse", 15, 0),
            Picture("Mouse_3", "StopEngine_TutorialMouse", 15, 0) };
        TutorialFinger finger = engineTutorial.objMouse[2].AddComponent<TutorialFinger>();
        finger.sprFinger = new[] { Spr("StopEngine_TutorialMouse"), Spr("StopEngine_TutorialMouse_click") };
        finger.isEnableCallback = false;
        engineTutorial.objSpeechBubble = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            engineTutorial.objSpeechBubble[i] = Picture("SpeechBubble_" + (i + 1), "StopEngine_Bubble_" + (i + 1), 0, 3.5f);
            // The ids run from "StopEngine_SpeechBubble_01_FadeIn" to "_04_FadeIn". The first two
            // have no completion action because a mouse click moves the tutorial on through
            // TutorialClick; the last two call CallbackBlank 1.5 s after they are played.
            Tweener bubble = Tween("StopEngine_SpeechBubble_0" + (i + 1) + "_FadeIn", engineTutorial.objSpeechBubble[i], i < 2 ? null : engineTutorial.CallbackBlank);
            if (i < 2)
            {
                TutorialClick click = engineTutorial.objSpeechBubble[i].AddComponent<TutorialClick>();
                click.stopEngine = game;
                click.tutorial = engineTutorial;
            }
            else
            {
                bubble.SetDelay(1.5f);
            }
        }
        // The "Great" circle's fade-in also moves the tutorial on when it completes.
        Tween("Great_O_FadeIn", Picture("Great_O", "StopEngine_Great_O"), engineTutorial.CallbackBlank);

        // The marks and the combo tweens have no completion action; they only show or hide their
        // objects when played.
        Tween("StopEngineGreatFadeIn", game.objGreat);
        Tween("StopEngineGoodFadeIn", game.objGood);
        Tween("StopEngineBadFadeIn", game.objBad);
        Tween("ComboFadeIn", Obj("Combo_In"));
        Tween("ComboBounce", Obj("Combo_Bounce"));
        Tween("ComboFadeOut", Obj("Combo_Out"));
        // When the final "Good" fade-in completes, the game starts loading its data.
        Tween("GoodFadeIn", Picture("Good", "Good"), game.StartLoadingData);
        // The second action starts the problems and the timer together.
        GameFlow(tutorial, Loading_SendData.MinigameType.StopEngine, engineTutorial.StartTutorial, () =>
        {
            game.StartCreateProblem();
            timer.StartTimer();
        }, null, null);
    }
}
