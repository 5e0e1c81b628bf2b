// Stand-in for SOMII's game server (SOM2): answers what NetworkHttp asks under /Test/SOM2/,
// from the seed users in users.json beside it, kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
    // The users of the server built last, with what it has kept for them.
    public static List<JsonObject> Users { get; private set; }

    public static int Main(string[] args)
    {
        Build(args).Run();
        return 0;
    }

    // The server on the --urls given (127.0.0.1), not yet started.
    public static WebApplication Build(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        List<JsonObject> users = Users = Seed();

        app.MapGet("/Test/SOM2/UserInfo.aspx", (string TSerial) =>
        {
            JsonObject user = users.Find(u => (string)u["TSerial"] == TSerial);
            if (user == null)
                return "False";
            JsonObject data = (JsonObject)user.DeepClone();
            data.Remove("TSerial");
            return "[" + data.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }) + "]";
        });

        app.MapPost("/Test/SOM2/UserInfo.aspx", (HttpRequest request) =>
        {
            IFormCollection form = request.ReadFormAsync().Result;
            JsonObject user = Find(users, form);
            if (user == null)
                return "False";
            user["SchYear"] = int.Parse(form["schyear"]);
            user["SchPart"] = int.Parse(form["schpart"]);
            user["SchNum"] = int.Parse(form["schnum"]);
            user["Gender"] = int.Parse(form["Gender"]);
            user["Name"] = (string)form["Name"];
            Console.WriteLine("UserInfo " + form["sid"] + ": " + form["schyear"] + "-" + form["schpart"] + "-" + form["schnum"] + " " + form["Name"]);
            return "True";
        });

        app.MapPost("/Test/SOM2/GameInfo.aspx", (HttpRequest request) =>
        {
            IFormCollection form = request.ReadFormAsync().Result;
            JsonObject user = Find(users, form);
            if (user == null)
                return "False";
            int gamecode = int.Parse(form["GAMECODE"]);
            user["gamecode"] = gamecode;
            JsonObject records = user["records"] as JsonObject ?? new JsonObject();
            records[gamecode.ToString()] = (string)form["RECORD"];
            user["records"] = records;
            Console.WriteLine("GameInfo " + form["sid"] + " GAMECODE " + gamecode + " RECORD " + form["RECORD"]);
            return "True";
        });
        return app;
    }

    static JsonObject Find(List<JsonObject> users, IFormCollection form)
    {
        int sid;
        if (form["PRO"] != "save" || !int.TryParse(form["sid"], out sid))
            return null;
        return users.Find(u => (int)u["SID"] == sid && (string)form["hid"] == u["HID"].ToString());
    }

    static List<JsonObject> Seed()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "users.json");
        List<JsonObject> users = new List<JsonObject>();
        foreach (JsonNode user in JsonNode.Parse(File.ReadAllText(path)).AsArray())
            users.Add((JsonObject)user);
        return users;
    }
}
