/*
 * Plays WhoAmI through its tutorial, fifteen questions and the job choice, then checks the
 * time-over popup, the a key that skips to results, and escape quitting in test mode. Answer
 * clicks a button and waits 2 s for the next question.
 */
using System.Collections.Generic;
using Xunit;

public class WhoAmITests
{
    static string[] Answer(string button)
    {
        return new[] { "click " + button, "wait 2" };
    }

    [Fact]
    public void WhoAmIPlaysTutorialQuestionsAndJobsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "click Button_Game_1", "wait 7");
            Assert.Contains("Finger(Clone): active True", play.Show("Finger(Clone)"));
            play.Run(Answer("Button_T1_2"));
            // Answering the tutorial question removes the finger.
            Assert.Equal("Finger(Clone): none", play.Show("Finger(Clone)"));
            List<string> lines = new List<string>();
            // Every third question takes Button_T1_2, yet the records do not mirror the buttons.
            // Questions 6, 9 and 15 still record 0.
            for (int question = 1; question <= 15; question++)
                lines.AddRange(Answer(question % 3 == 0 ? "Button_T1_2" : "Button_T1_1"));
            play.Run(lines.ToArray());
            Assert.Contains("sprite WhoAmI_Q15_A", play.Show("WhoSlot_T1_1"));
            // A job that is already chosen is refused on the second click of Button_T2_4.
            play.Run("click Button_T2_4", "click Button_T2_4", "click Button_T2_2");
            Assert.Contains("click Button_T2_4: not interactable", play.Output);
            Assert.Contains("position (-3.00, -2.00, 0.00)", play.Show("T2Number_1"));
            Assert.Contains("position (0.00, 1.00, 0.00)", play.Show("T2Number_2"));
            play.Run("wait 5");
            // Record 16 holds the jobs in the order they were picked, joined by a dot: 4 then 2.
            Assert.Equal("{\"recordResult\":[" +
                "{\"No\":1,\"selectNumber\":0,\"selectNumbers\":\"\"},{\"No\":2,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":3,\"selectNumber\":1,\"selectNumbers\":\"\"},{\"No\":4,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":5,\"selectNumber\":1,\"selectNumbers\":\"\"},{\"No\":6,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":7,\"selectNumber\":1,\"selectNumbers\":\"\"},{\"No\":8,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":9,\"selectNumber\":0,\"selectNumbers\":\"\"},{\"No\":10,\"selectNumber\":1,\"selectNumbers\":\"\"}," +
                "{\"No\":11,\"selectNumber\":1,\"selectNumbers\":\"\"},{\"No\":12,\"selectNumber\":1,\"selectNumbers\":\"\"}," +
                "{\"No\":13,\"selectNumber\":0,\"selectNumbers\":\"\"},{\"No\":14,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":15,\"selectNumber\":0,\"selectNumbers\":\"\"},{\"No\":16,\"selectNumber\":0,\"selectNumbers\":\"4.2\"}]}", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void TimeOverPopupTurnsButtonsOffUntilClosed()
    {
        using (Play play = new Play())
        {
            play.Open("WhoAmI", 1, 1);
            // After 37 s with no answer the time-over popup is up, and the answer buttons stay off
            // until it is closed.
            play.Run("wait 37");
            Assert.Contains("interactable True", play.Show("Button_PopupClose"));
            Assert.Contains("interactable False", play.Show("Button_T1_1"));
            play.Run("click Button_PopupClose");
            Assert.Contains("interactable True", play.Show("Button_T1_2"));
        }
    }

    [Fact]
    public void AKeyInTestModeSkipsToResultsAndOfflineLoadingOpensBridgePage()
    {
        using (Play play = new Play())
        {
            play.Open("WhoAmI", 1, 1);
            // The a key goes to results at once, but currentMinigame only advances, and BridgePage
            // only opens, about 3 s later, with isNetwork false from Open.
            play.Run("key a", "wait 1");
            Assert.Equal(1, GameData.Instance.currentMinigame);
            play.Run("wait 2");
            Assert.Equal(2, GameData.Instance.currentMinigame);
            Assert.EndsWith("scene BridgePage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void EscapeInTestModeQuits()
    {
        using (Play play = new Play())
        {
            play.Open("WhoAmI", 1, 1);
            play.Run("key escape");
            Assert.True(UnityEngine.Engine.quit);
        }
    }
}
