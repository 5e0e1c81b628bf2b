using System.Text.Json.Nodes;
using Xunit;

public class TitleTests
{
    [Fact]
    public void EmptyCodeShowsNoInputPopup()
    {
        using (Play play = new Play())
        {
            play.Run("click Button_Confirm", "wait 1");
            Assert.Contains("\"내용을 빠짐없이 입력하세요.\"", play.Show("PopupWindow_Text"));
            Assert.Contains("interactable True", play.Show("Button_PopupClose"));
        }
    }

    [Fact]
    public void AdminCodeGoesOfflineToTheFormAndPrologue()
    {
        using (Play play = new Play())
        {
            // The admin code enters test mode offline and hides the code field before the form.
            play.Run("type InputField_Code pelvitor_admin", "click Button_Confirm", "wait 1");
            Assert.True(GameData.Instance.isTest);
            Assert.False(GameData.Instance.isNetwork);
            Assert.Contains("alpha 0", play.Show("InputCode"));
            // The school-year dropdown index is the year minus one: index 4 gives 5, and index 3
            // posts 4 in the new-serial test.
            play.Run("choose Dropdown_SchYear 4", "click Button_Ok", "wait 1");
            Assert.Equal(5, GameData.Instance.data.SchYear);
            Assert.EndsWith("scene Intro\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void TestPageCodeOpensTestPage()
    {
        using (Play play = new Play())
        {
            // The test page code also sets school year 5 and skips the form.
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm");
            Assert.True(GameData.Instance.isAdmin);
            Assert.Equal(5, GameData.Instance.data.SchYear);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Theory]
    [InlineData("nobody", "인증 오류 입니다.")]
    [InlineData("SOMII-DONE", "이미 검사가 완료된 코드입니다.")]
    public void RefusedSerialShowsItsPopup(string serial, string message)
    {
        using (Server server = new Server())
        using (Play play = new Play())
        {
            play.Run("type InputField_Code " + serial, "click Button_Confirm", "wait 1");
            Assert.Contains("\"" + message + "\"", play.Show("PopupWindow_Text"));
        }
    }

    [Fact]
    public void SerialWithServerStoppedShowsNetworkError()
    {
        // No Server here, so the URL set at module load has nothing listening and the serial check
        // fails.
        using (Play play = new Play())
        {
            play.Run("type InputField_Code SOMII-NEW", "click Button_Confirm", "wait 1");
            Assert.Contains("\"네트워크 오류 입니다.\"", play.Show("PopupWindow_Text"));
        }
    }

    [Fact]
    public void NewSerialFillsFormAndPostsItBeforeThePrologue()
    {
        using (Server server = new Server())
        using (Play play = new Play())
        {
            // The form is filled from what the server holds for this serial.
            play.Run("type InputField_Code SOMII-NEW", "click Button_Confirm", "wait 1");
            Assert.Contains("\"새싹초등학교\"", play.Show("Text_Agency"));
            Assert.Contains("value 2,", play.Show("Dropdown_SchYear"));
            Assert.Contains("value 7,", play.Show("Dropdown_SchNum"));
            Assert.Contains("value 1,", play.Show("Dropdown_Gender"));
            Assert.Contains("\"김새싹\"", play.Show("InputField_Name"));
            play.Run("choose Dropdown_SchYear 3", "click Button_Ok", "wait 1");
            JsonObject user = GameServer.Users.Find(u => (int)u["SID"] == 9990005);
            Assert.Equal(4, (int)user["SchYear"]);
            Assert.EndsWith("scene Intro\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PartWayPlayerContinuesAtNextMinigameTitle()
    {
        using (Server server = new Server())
        using (Play play = new Play())
        {
            // This serial resumes at minigame 4, whose title sprite is Title_Mini_3.
            play.Run("type InputField_Code SOMII-PART", "click Button_Confirm", "wait 1", "click Button_Ok", "wait 1");
            Assert.Equal(4, GameData.Instance.currentMinigame);
            Assert.Contains("sprite Title_Mini_3,", play.Show("Title_Mini"));
        }
    }
}
