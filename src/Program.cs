/*
 * Starts the app on one window bound to a session file. The file is read as JSON if it exists, and
 * every save writes the session back to it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(CreateForm(args.Length > 0 ? args[0] : "session.json"));
        }

        public static FrmCarsemsarComQatar CreateForm(string path)
        {
            // For a missing file, the file name without its extension fills both AppSession name
            // arguments, for example session for session.json.
            var name = Path.GetFileNameWithoutExtension(path);
            var session = File.Exists(path)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(path))
                : new AppSession(name, name, new AppSettings());
            return new FrmCarsemsarComQatar(session)
            {
                CallBack = s => File.WriteAllText(path, JsonConvert.SerializeObject(s, Formatting.Indented))
            };
        }
    }
}
