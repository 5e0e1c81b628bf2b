using System.Collections.Generic;
using Xunit;

public class FindAliTests
{
    static string[] Touch(float x, float y)
    {
        return new[] { "press " + x + " " + y, "release " + x + " " + y, "wait 0.6" };
    }

    [Fact]
    public void FindAliPlaysTutorialAndSixPicturesIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "click Button_Game_6", "wait 14.5");
            Assert.Contains("active True", play.Show("Finger(Clone)"));
            play.Run(Touch(3, 3));
            Assert.Contains("position (3.00, 3.00", play.Show("FindAli_X"));
            play.Run(Touch(-0.3f, -0.3f));
            Assert.Contains("position (-0.30, -0.30", play.Show("FindAli_O"));
            play.Run("wait 2.5", "click Button_PopupClose2", "wait 4.5");
            Assert.Contains("sprite FindAli_Question14_0,", play.Show("FindAli_Question_14"));
            List<string> lines = new List<string>();
            lines.AddRange(Touch(3, 3));
            lines.AddRange(Touch(-2.7f, 1));
            lines.Add("wait 4");
            lines.AddRange(Touch(-1.4f, -2));
            lines.AddRange(new[] { "wait 4", "wait 64" });
            foreach (float[] ali in new[] { new[] { 1.2f, -2 }, new[] { 2.5f, 1 }, new[] { 3.8f, -2 } })
            {
                lines.AddRange(Touch(ali[0], ali[1]));
                lines.Add("wait 4");
            }
            lines.Add("wait 4");
            play.Run(lines.ToArray());
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":2\\}," +
                "\\{\"No\":2,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":1\\}," +
                "\\{\"No\":3,\"isCorrect\":0,\"elapsedTime\":60,\"tryCount\":0\\}," +
                "(\\{\"No\":\\d,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":1\\},?){3}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }
}
