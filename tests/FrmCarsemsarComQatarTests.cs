using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Sunny.UI;
using Xunit;

public class FrmCarsemsarComQatarTests : IDisposable
{
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    string path;
    FrmCarsemsarComQatar form;

    // Opens the window as Program does, on a session of two targets served as JSON files.
    void Open(string lastProcess)
    {
        path = Path.Combine(dir, "session.json");
        File.WriteAllText(path, JsonConvert.SerializeObject(new
        {
            Name = "test",
            LastProcess = lastProcess,
            Settings = new { IntervalDetailMin = 1, IntervalDetailMax = 1 },
            Targets = new[] { new { Url = Target("Ahmed", "111") }, new { Url = Target("Sara", "222") } }
        }));
        form = Program.CreateForm(path);
        form.Show();
    }

    string Target(string name, string phone)
    {
        var file = Path.Combine(dir, name + ".json");
        File.WriteAllText(file, JsonConvert.SerializeObject(new { name, phone }));
        return new Uri(file).AbsoluteUri;
    }

    UIButton BtnProses => form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<UIButton>().Single();

    AppSession Saved => JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(path));

    static void Pump(Func<bool> until, double seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!until() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void SessionSavedToContinueFetchesEveryTargetAndSavesTheLeads()
    {
        Open("Continue");
        Pump(() => !form.Session.IsProcessing);

        Assert.Equal("Start", BtnProses.Text);
        var leads = Saved.Results;
        Assert.Equal(new[] { "Ahmed", "Sara" }, leads.Select(l => l.Name));
        Assert.Equal(new[] { "111", "222" }, leads.Select(l => l.Phone));
        Assert.False(Saved.IsProcessing);
    }

    [Fact]
    public void StopKeepsTheLeadsSoFarAndStartGoesOnWithTheNextTarget()
    {
        Open("");
        BtnProses.PerformClick();
        Assert.Equal("Stop", BtnProses.Text);
        Pump(() => form.Session.Results.Count > 0);
        BtnProses.PerformClick();
        Pump(() => false, 1.5);

        Assert.Equal(new[] { "Ahmed" }, Saved.Results.Select(l => l.Name));

        BtnProses.PerformClick();
        Pump(() => !form.Session.IsProcessing);

        Assert.Equal(new[] { "Ahmed", "Sara" }, Saved.Results.Select(l => l.Name));
    }

    public void Dispose()
    {
        form?.Dispose();
        Directory.Delete(dir, true);
    }
}
