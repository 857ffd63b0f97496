using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Server;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.LoginDesktop;
using ZENLEREX.Win.UserControl;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENLEREX.Tests
{
    /// <summary>
    /// The stand-in business server on a free loopback port with a fresh data folder.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly BusinessServer server;
        private readonly string dataFolder;
        public readonly string Url;

        private static IEnumerable<Form> Forms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public TestServer()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            dataFolder = Path.Combine(Path.GetTempPath(), "zenlerex-test-" + Guid.NewGuid().ToString("N"));
            server = new BusinessServer(BusinessServer.DefaultSeedFolder, dataFolder);
            server.Start(port);
            Url = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            // The forms a test opened go with it, so windows don't pile up over the run.
            foreach (Form f in new List<Form>(Forms())) f.Dispose();
            server.Stop();
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Answers the message boxes shown while it is alive and keeps their texts.
    /// </summary>
    public sealed class Messages : IDisposable
    {
        private readonly Timer timer = new Timer();
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        static Messages()
        {
            // An exception in an event handler fails the test instead of opening the error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        public Messages()
        {
            timer.Interval = 30;
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(EnumerateForms()))
                {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    Texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = Answer;
                }
            };
            timer.Start();
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    public static class Ui
    {
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new ArgumentException(name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new ArgumentException(name);
        }

        /// <summary>
        /// Runs the action once on the first open form of type T, e.g. a modal dialog the code under test shows.
        /// </summary>
        public static Timer When<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 30;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!(f is T) || !f.Visible) continue;
                    timer.Stop();
                    try
                    {
                        action((T)f);
                    }
                    finally
                    {
                        // A failed action must not leave the modal dialog open, or the test would hang.
                        if (f.Visible) f.Close();
                    }
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Clicks the toolbar button held in the form's field of that name.
        /// </summary>
        public static void Toolbar(Form form, string buttonField)
        {
            ToolBarButton button = Field<ToolBarButton>(form, buttonField);
            typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(button.Parent, new object[] { new ToolBarButtonClickEventArgs(button) });
        }

        /// <summary>
        /// An MDI desktop like the program's, shown, for lists that open their bills as MDI children.
        /// </summary>
        public static Form Desktop()
        {
            Form desktop = new Form();
            desktop.IsMdiContainer = true;
            desktop.Show();
            return desktop;
        }

        /// <summary>
        /// Logs in through the login window as a user would: server address and Enter, user, password, date, OK.
        /// </summary>
        public static FrmLogin Login(string url, string user, string password)
        {
            FrmLogin login = new FrmLogin();
            Field<MyInputText>(login, "BRServer").TextBoxText = url;
            Call(login, "WebConnect");
            Field<MyInputText>(login, "UserName").TextBoxText = user;
            Call(login, "UserName_TextChangedLeave", Field<MyInputText>(login, "UserName"), EventArgs.Empty);
            Field<MyInputText>(login, "Password").TextBoxText = password;
            Field<MyInputText>(login, "OperationDate").TextBoxText = "2026-12-14";
            Call(login, "bOK_Click", null, EventArgs.Empty);
            return login;
        }
    }
}
