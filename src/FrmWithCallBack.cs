/*
 * A form carrying an AppSession that SaveSession hands to CallBack; when CallBack is unset,
 * nothing happens.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmWithCallBack : Form
    {
        public AppSession Session { get; set; }
        public Action<AppSession> CallBack { get; set; }

        public void SaveSession(bool isForce)
        {
            CallBack?.Invoke(Session);
        }
    }
}
