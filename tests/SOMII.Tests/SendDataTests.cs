/*
 * Runs WhoAmI against the in-process Server with the network on. It checks what GameServer stored,
 * and that a refused post shows the network error and is sent twice.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

public class SendDataTests
{
    [Fact]
    public void ResultsArePostedToServerThenTestPageForAdmin()
    {
        using (Server server = new Server())
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "click Toggle_Network", "click Button_Game_1", "wait 7");
            // Sixteen picks of Button_T1_1 cover the tutorial question and the fifteen questions.
            // The two job picks then make selectNumbers "1.6".
            for (int question = 0; question < 16; question++)
                play.Run("click Button_T1_1", "wait 2");
            play.Run("click Button_T2_1", "click Button_T2_6", "wait 4");
            JsonObject user = GameServer.Users.Find(u => (int)u["SID"] == 9990005);
            Assert.Equal(1, (int)user["gamecode"]);
            Assert.Equal(play.Records, (string)user["records"]["1"]);
            Assert.Contains("\"selectNumbers\":\"1.6\"", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void RefusedResultShowsNetworkErrorAndIsSentOnceMore()
    {
        using (Server server = new Server())
        using (Play play = new Play())
        {
            play.Open("WhoAmI", 1, 1);
            GameData.Instance.isNetwork = true;
            // With SID 1 the post is refused, and the output shows two failed sends and no move to
            // BridgePage.
            GameData.Instance.data.SID = 1;
            play.Run("key a", "wait 3");
            Assert.Equal(2, Regex.Matches(play.Output, "WWW Ok!: False").Count);
            Assert.Contains("\"네트워크 오류!\"", play.Show("PopupText"));
            Assert.DoesNotContain("scene BridgePage", play.Output);
        }
    }
}
