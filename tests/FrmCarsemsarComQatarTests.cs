/*
 * Drives the window through Program.CreateForm, so the session lives in a temp JSON file that each
 * save overwrites. Each test writes that file, shows the form, pumps messages until processing
 * ends and reads the leads back in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Sunny.UI;
using Xunit;

public class FrmCarsemsarComQatarTests
{
    readonly string path = Path.GetTempFileName();
    FrmCarsemsarComQatar form;

    // Opens the window as Program does, on a session of two targets given as JSON files.
    void Open(string lastProcess)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(new
        {
            LastProcess = lastProcess,
            Settings = new { IntervalDetailMin = 1, IntervalDetailMax = 1 },
            Targets = new[] { "Ahmed", "Sara" }.Select(name =>
            {
                var file = Path.GetTempFileName();
                // Phone is the name's length, so Ahmed gives 5 and Sara 4, which yields the
                // expected Ahmed5 and Sara4.
                File.WriteAllText(file, JsonConvert.SerializeObject(new { name, phone = name.Length }));
                return new { Url = new Uri(file).AbsoluteUri };
            })
        }));
        form = Program.CreateForm(path);
        form.Show();
    }

    /// <summary>
    /// Single throws unless the form has exactly one FlowLayoutPanel holding exactly one UIButton.
    /// </summary>
    UIButton BtnProses => form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<UIButton>().Single();

    string[] SavedLeads => JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(path)).Results.Select(l => l.Name + l.Phone).ToArray();

    static void Pump(Func<bool> until, int seconds = 10)
    {
        // Runs window messages every 20 ms until the condition holds or time runs out; a timeout
        // throws nothing and leaves the failure to the asserts.
        for (var end = DateTime.Now.AddSeconds(seconds); !until() && DateTime.Now < end; Thread.Sleep(20))
        {
            Application.DoEvents();
        }
    }

    [Fact]
    public void SessionSavedToContinueFetchesEveryTargetAndSavesTheLeads()
    {
        Open("Continue");
        Pump(() => !form.Session.IsProcessing);

        Assert.Equal("Start", BtnProses.Text);
        Assert.Equal(new[] { "Ahmed5", "Sara4" }, SavedLeads);
    }

    [Fact]
    public void StopKeepsTheLeadsSoFarAndStartGoesOnWithTheNextTarget()
    {
        Open("");
        BtnProses.PerformClick();
        Assert.Equal("Stop", BtnProses.Text);
        BtnProses.PerformClick();
        // A never-true condition just waits two seconds, so a stopped run has time to save
        // anything extra.
        Pump(() => false, 2);
        Assert.Equal(new[] { "Ahmed5" }, SavedLeads);

        BtnProses.PerformClick();
        Pump(() => !form.Session.IsProcessing);
        Assert.Equal(new[] { "Ahmed5", "Sara4" }, SavedLeads);
    }
}
