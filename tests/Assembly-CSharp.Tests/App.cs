using System;
using System.IO;
using System.Text;
using Player;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
    /// <summary>The servers' replacement, started once for the run; the tests use it as the app does.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public readonly StubServer Server = StubServer.Start();
        public void Dispose() { Server.Dispose(); }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>Starts the player afresh, as a person starts the app, and gives it the player's commands.</summary>
    public sealed class App
    {
        public readonly Session Session;
        public readonly string Data;
        App(string data, string[] args)
        {
            Data = data;
            var all = new string[args.Length + 2];
            all[0] = "--data"; all[1] = data;
            args.CopyTo(all, 2);
            Session = Session.Start(all);
        }
        public static App Start(params string[] args) { return new App(Directory.CreateTempSubdirectory("app").FullName, args); }
        /// <summary>A second start on the same stored settings.</summary>
        public App Restart(params string[] args) { Do("quit"); return new App(Data, args); }
        /// <summary>A new start, then a phone login from the main UI's user button (any code is accepted).</summary>
        public static App LoggedIn(string phone) { var app = Start(); app.Do("wait 30"); return app.LogIn(phone); }
        public App LogIn(string phone)
        {
            Do("click UserBtn", "wait 1", "type userNameInputField_VR " + phone, "type verifyCodeInputField_VR 123456", "click isAgree", "click loginButton", "wait 5");
            return this;
        }
        public string Do(params string[] commands)
        {
            var sb = new StringBuilder();
            foreach (string c in commands) sb.Append(Session.Run(c));
            return sb.ToString();
        }
        /// <summary>A BuildConfig file of another build (device_model is EquipmentModel's number).</summary>
        public static string Config(EquipmentModel model)
        {
            string f = Path.Combine(Directory.CreateTempSubdirectory("cfg").FullName, "BuildConfig.txt");
            File.WriteAllText(f, "{\"DebugOpen\":\"false\",\"device_model\":\"" + (int)model + "\",\"AppType\":\"\"}");
            return f;
        }
    }
}
