/*
 * Switches the form between a running state and an idle state by setting its controls, timers and
 * session flags. RefreshControlStates resumes a run only when the session's last process equals
 * the configured Continue value, then calls GetDetail. SetIdleState reverses those flags, stops
 * both save timers and saves the session. The other helpers pass saved filter URLs to the browser,
 * hide the waiting indicator or step the progress bar.
 */
using Microsoft.Web.WebView2.Core;
using Mapster;
using Newtonsoft.Json;
using Obsalin.Constanta;
using Obsalin.Model;
using Sunny.UI;
using System;
using System.Net.Mime;


using Newtonsoft.Json.Linq;
using Obsalin.Class;

namespace Obsalin;

public partial class FrmCarsemsarComQatar : FrmWithCallBack
{
    void RefreshControlStates()
    {
        BtnContinue.Visible = false;

        // Without a match, the controls are left as they are and only the continue button is
        // hidden.
        if(Session.LastProcess== Sunny.UI.BaseConfig<CT>.Current.Continue)
        {
            Category.Enabled = false;
            LimitResults.Enabled = false;
            SaveToList.Enabled = false;
            BtnOtherOptions.Enabled = false;
            BtnActions.Enabled = false;
            Progres.Visible = true;
            BtnExportToExcel.Visible = false;

            Session.IsProcessing = true;
            Session.IsStopScroll = true;
            BtnProses.Text = Sunny.UI.BaseConfig<CT>.Current.Stop;
            BtnProses.Enabled = true;

            timerSaveSetting.Enabled = true;
            timerSaveToDb.Enabled = true;

            GetDetail();
        }
    }    

    void StopWaitingIndicator()
    {
        TimerWaiting.Stop();
        Waiting.Visible = false;
    }

    void ApplyFilterUrls()
    {
        if (!string.IsNullOrEmpty(Session.Settings.FilterUrls))
        {
            // The split uses StringSplitOptions.None, so an empty entry between two adjacent
            // separators is passed on to the browser filter, which covers every resource context.
            var filterUrls = Session.Settings.FilterUrls.Split(new[] { Module1.SERT("潝", 543715105) }, StringSplitOptions.None);
            Browser.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
        }
    }    

    void SetIdleState()
    {
        Session.IsStopScroll = true;
        Session.IsProcessing = false;

        Category.Enabled = true;
        LimitResults.Enabled = true;
        SaveToList.Enabled = true;
        BtnAddList.Enabled = true;
        BtnRefreshList.Enabled = true;
                
        BtnOtherOptions.Enabled = true;
        BtnActions.Enabled = true;
        BtnProses.Text = Sunny.UI.BaseConfig<CT>.Current.Start;
        BtnProses.Enabled = true;
        Progres.Visible = false;

        // Export is offered only when at least one result is held.
        BtnExportToExcel.Visible = Result.Datas.Count > 0;
        timerSaveSetting.Enabled = false;
        timerSaveToDb.Enabled = false;
        Session.LastUpdate = DateTime.UtcNow;
        SaveSession(false);
    }    
    private void IncrementProgressValue()
    {
        Progres.Value = Progres.Value + 1;
    }        
}
