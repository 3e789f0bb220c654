/*
 * Builds a window with a toolbar over an embedded WebView2 browser and gathers lead details one
 * target at a time. Loading the form starts browser setup; once that succeeds the browser is shown
 * and filter URLs are applied. The process button stops a running session or marks it to continue.
 * Each TimerWaiting tick calls GetDetail, which downloads the next unfetched target and restarts
 * the timer, looping until no targets remain or processing stops. Result.Datas and Session.Results
 * are one shared list after construction.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Mapster;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin.Constanta;
using Obsalin.Model;
using Obsalin.Models;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmCarsemsarComQatar : FrmWithCallBack
    {
        ComboBox Category = new ComboBox(), SaveToList = new ComboBox();
        NumericUpDown LimitResults = new NumericUpDown();
        Button BtnAddList = new Button { Text = "Add list" };
        Button BtnRefreshList = new Button { Text = "Refresh list" };
        Button BtnOtherOptions = new Button { Text = "Options" };
        Button BtnActions = new Button { Text = "Actions" };
        Button BtnContinue = new Button { Text = "Continue" };
        UIButton BtnProses = new UIButton();
        Button BtnExportToExcel = new Button { Text = "Export to Excel", AutoSize = true };
        ProgressBar Progres = new ProgressBar();
        Label Waiting = new Label { Text = "Waiting...", AutoSize = true, Visible = false };
        // Hidden until its engine is ready: without one the control cannot paint.
        WebView2 Browser = new WebView2 { Dock = DockStyle.Fill, Visible = false };
        Timer TimerWaiting = new Timer(), timerSaveSetting = new Timer { Interval = 60000 }, timerSaveToDb = new Timer();
        Result Result = new Result();
        Random random = new Random();

        public FrmCarsemsarComQatar(AppSession session)
        {
            // Earlier results are copied into Result.Datas, then Session.Results is pointed at
            // that list, so leads added later show up in the session.
            Session = session;
            Result.Datas.AddRange(session.Results);
            Session.SetData(Result.Datas, Session.Logs);
            Text = session.Name;
            Width = 1000;
            Height = 700;

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { Category, LimitResults, SaveToList, BtnAddList, BtnRefreshList,
                BtnOtherOptions, BtnActions, BtnContinue, BtnProses, BtnExportToExcel, Progres, Waiting });
            Controls.Add(Browser);
            Controls.Add(top);

            Load += (sender, e) =>
            {
                // The returned task is discarded, and setup finishes in the handler below.
                _ = Browser.EnsureCoreWebView2Async();
                SetIdleState();
                RefreshControlStates();
            };
            Browser.CoreWebView2InitializationCompleted += (sender, e) =>
            {
                // If setup fails, the browser stays hidden.
                if (e.IsSuccess)
                {
                    Browser.Visible = true;
                    ApplyFilterUrls();
                }
            };
            BtnProses.Click += (sender, e) =>
            {
                if (Session.IsProcessing)
                {
                    StopWaitingIndicator();
                    SetIdleState();
                }
                else
                {
                    // Starting only records the continue marker and refreshes the controls.
                    Session.LastProcess = BaseConfig<CT>.Current.Continue;
                    RefreshControlStates();
                }
            };
            // GetDetail restarts this timer after each fetch, so fetches are spaced one interval
            // apart.
            TimerWaiting.Tick += (sender, e) =>
            {
                StopWaitingIndicator();
                GetDetail();
            };
            // Saves the session every 60000 ms while this timer runs.
            timerSaveSetting.Tick += (sender, e) => SaveSession(false);
        }

        void GetDetail()
        {
            // Picks the first target whose Url matches no gathered lead, so duplicate URLs are
            // fetched only once.
            var target = Session.Targets.Find(t => !Result.Datas.Exists(lead => lead.Url == t.Url));
            if (target == null || !Session.IsProcessing)
            {
                SetIdleState();
                return;
            }
            Progres.Maximum = Session.Targets.Count;
            Progres.Value = Result.Datas.Count;

            // Copies the target's matching properties into a new Lead, and the downloaded JSON
            // then overwrites whichever fields it contains.
            var detail = target.Adapt<Lead>();
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // The download runs synchronously on the UI thread, and download or parse errors
                // are not caught here.
                JsonConvert.PopulateObject(client.DownloadString(target.Url), detail);
            }
            Result.Datas.Add(detail);
            IncrementProgressValue();

            Waiting.Visible = true;
            // Random.Next excludes its upper bound, hence the +1: with Min 3 and Max 7 the wait is
            // 3 to 7 seconds, that is 3000 to 7000 ms.
            TimerWaiting.Interval = random.Next(Session.Settings.IntervalDetailMin, Session.Settings.IntervalDetailMax + 1) * 1000;
            TimerWaiting.Start();
        }
    }
}
