using Xunit;

public class CarpetFindTests
{
    // The eleven tutorial steps: the wrong door picked and cancelled, the right one confirmed.
    static void Tutorial(Play play)
    {
        play.Run("wait 19", "click CarpetFind_Button_0_2", "wait 3", "click Button_Cancel", "wait 5",
            "click CarpetFind_Button_0_1", "wait 3", "click Button_Ok", "wait 4");
    }

    [Fact]
    public void CarpetFindPlaysTutorialAndFourStagesIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 2", "click Button_Game_3", "wait 19");
            Assert.Contains("active True", play.Show("Finger(Clone)"));
            play.Run("click CarpetFind_Button_0_1");
            Assert.Contains("not interactable", play.Output);
            play.Run("click CarpetFind_Button_0_2", "wait 3", "click Button_Cancel", "wait 5",
                "click CarpetFind_Button_0_1", "wait 3", "click Button_Ok", "wait 4");
            Assert.Contains("가장 약한 문", play.Show("Text_Explan"));
            play.Run("click CarpetFind_Button_1_2", "wait 1", "click Button_Cancel", "wait 1");
            Assert.Contains("interactable False", play.Show("Button_Ok"));
            play.Run("click CarpetFind_Button_1_3", "wait 1", "click Button_Ok", "wait 4",
                "click CarpetFind_Button_2_4", "click CarpetFind_Button_2_1");
            Assert.Contains("sprite CarpetFind_Lamp_1,", play.Show("DoorLamp_2"));
            play.Run("click CarpetFind_Button_2_3", "click CarpetFind_Button_2_2", "wait 1", "click Button_Ok", "wait 0.1");
            Assert.Contains("sprite CarpetFind_BigDoor_open,", play.Show("BigDoor"));
            play.Run("wait 4", "wait 125", "click CarpetFind_Button_4_1", "wait 1", "click Button_Ok", "wait 6");
            Assert.Equal("{\"recordResult\":[" +
                "{\"No\":1,\"isCorrect\":1,\"elapsedTime\":4,\"selectNumber\":3,\"selectNumbers\":\"\"}," +
                "{\"No\":2,\"isCorrect\":1,\"elapsedTime\":3,\"selectNumber\":0,\"selectNumbers\":\"4.1.3.2\"}," +
                "{\"No\":3,\"isCorrect\":0,\"elapsedTime\":120,\"selectNumber\":0,\"selectNumbers\":\"\"}," +
                "{\"No\":4,\"isCorrect\":0,\"elapsedTime\":5,\"selectNumber\":1,\"selectNumbers\":\"\"}]}", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void WrongLeverOrderLightsTheRightOrderAndPackageOneEndsAfterThreeStages()
    {
        using (Play play = new Play())
        {
            play.Open("CarpetFind", 1, 3, true);
            Tutorial(play);
            play.Run("click CarpetFind_Button_1_3", "wait 1", "click Button_Ok", "wait 4",
                "click CarpetFind_Button_2_1", "click CarpetFind_Button_2_2", "click CarpetFind_Button_2_3", "click CarpetFind_Button_2_4",
                "wait 1", "click Button_Ok", "wait 1.5");
            Assert.Contains("sprite CarpetFind_Lamp_4,", play.Show("DoorLamp_1"));
            Assert.Contains("sprite CarpetFind_Lamp_2,", play.Show("DoorLamp_4"));
            play.Run("wait 3", "click CarpetFind_Button_3_2", "wait 1", "click Button_Ok", "wait 4");
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,[^}]*\\}," +
                "\\{\"No\":2,\"isCorrect\":0,[^}]*\"selectNumbers\":\"1.2.3.4\"\\}," +
                "\\{\"No\":3,\"isCorrect\":1,[^}]*\"selectNumber\":2,[^}]*\\}\\]\\}$", play.Records);
        }
    }

    [Fact]
    public void LeverClickedWhileTheTimedOutOrderReplaysIsRefused()
    {
        using (Play play = new Play())
        {
            play.Open("CarpetFind", 1, 3, true);
            Tutorial(play);
            play.Run("click CarpetFind_Button_1_3", "wait 1", "click Button_Ok", "wait 4", "wait 119");
            Assert.Contains("sprite CarpetFind_Lamp_4,", play.Show("DoorLamp_1"));
            play.Run("click CarpetFind_Button_2_2", "click CarpetFind_Button_2_3", "wait 0.5");
            Assert.Contains("sprite CarpetFind_Lamp_1,", play.Show("DoorLamp_2"));
            play.Run("wait 1", "click CarpetFind_Button_2_1", "wait 4");
            Assert.DoesNotContain("Exception", play.Output);
        }
    }
}
