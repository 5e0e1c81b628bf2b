using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AvoidFireballTests
{
    // The question pointed out twice, then button 3 (7) clicked.
    static void Tutorial(Play play)
    {
        play.Run("wait 20", "click AvoidButton_3", "wait 7");
    }

    [Fact]
    public void AvoidFireballPlaysTutorialAndStagesIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_5", "wait 5.8");
            Assert.Contains("text \"1 -\"", play.Show("QuestionText"));
            play.Run("wait 1.3");
            Assert.Contains("position (-154.50, 1.84, 0.00), text \"1 - 3 - 5 - \"", play.Show("QuestionText"));
            Assert.Contains("position (85.50, 1.84", play.Show("QuestionBox"));
            play.Run("wait 12.7");
            Assert.Contains("active True", play.Show("Finger(Clone)"));
            play.Run("click AvoidButton_3", "wait 7");
            // stage 1: the right answer, its fireball stays; stage 2: a wrong one, the falling fireball hits the carpet
            Assert.Contains("text \"13\"", play.Show("AvoidButton_1"));
            play.Run("click AvoidButton_2", "wait 1.3");
            Assert.Equal("IsSuccess", Engine.Find("FlyCarpet").GetComponent<Animator>().lastTrigger);
            Assert.Contains("position (-1.50, 4.50", play.Show("Fireball_2"));
            Assert.DoesNotContain("position (-4.50, 4.50", play.Show("Fireball_1"));
            play.Run("wait 4", "click AvoidButton_1", "wait 1.3");
            Assert.Equal("IsDamage", Engine.Find("FlyCarpet").GetComponent<Animator>().lastTrigger);
            Assert.Contains("Fireball_1: active False", play.Show("Fireball_1"));
            // stage 3: the time-over takes the carpet to its button
            play.Run("wait 70");
            Assert.Contains("position (1.50, -3.00", play.Show("FlyCarpet"));
            List<string> lines = new List<string> { "wait 2" };
            foreach (int answer in new[] { 4, 2, 3, 1, 4 })
                lines.AddRange(new[] { "click AvoidButton_" + answer, "wait 6" });
            play.Run(lines.ToArray());
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,\"elapsedTime\":\\d+,\"selectNumber\":2\\}," +
                "\\{\"No\":2,\"isCorrect\":0,\"elapsedTime\":\\d+,\"selectNumber\":1\\}," +
                "\\{\"No\":3,\"isCorrect\":0,\"elapsedTime\":60,\"selectNumber\":0\\}," +
                "(\\{\"No\":\\d,\"isCorrect\":1,\"elapsedTime\":\\d+,\"selectNumber\":\\d\\},?){5}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PackageThreeStartsAtStageFiveWithItsNumbersAndFontSizes()
    {
        using (Play play = new Play())
        {
            play.Open("AvoidFireball", 6, 5, true);
            Tutorial(play);
            Assert.Contains("text \"9 - 10 - 12 - 15 - 19 - \"", play.Show("QuestionText"));
            Assert.Contains("text \"21\"", play.Show("AvoidButton_1"));
            Assert.Equal(44, Engine.Find("AvoidButton_1").GetComponent<UnityEngine.UI.Text>().fontSize);
        }
    }

    [Fact]
    public void IdleTutorialOpensThePopupWhoseCloseGivesTheButtonBack()
    {
        using (Play play = new Play())
        {
            play.Open("AvoidFireball", 1, 5, true);
            play.Run("wait 30");
            Assert.Contains("interactable True", play.Show("Button_PopupClose"));
            Assert.Contains("interactable False", play.Show("AvoidButton_3"));
            play.Run("click Button_PopupClose");
            Assert.Contains("interactable True", play.Show("AvoidButton_3"));
            play.Run("wait 10.5");
            Assert.Contains("interactable False", play.Show("AvoidButton_3"));
        }
    }
}
