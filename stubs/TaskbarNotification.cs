// Stand-in for the Hardcodet.Wpf.TaskbarNotification tray icon, which no registry here serves: only the
// members that MainWindow and EmailAutomator call, handed on to H.NotifyIcon.Wpf's TaskbarIcon, which
// does the tray work.
using System.Drawing;
using H.NotifyIcon.Core;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public enum PopupActivationMode
    {
        LeftOrRightClick = (int)H.NotifyIcon.Core.PopupActivationMode.LeftOrRightClick
    }

    public enum BalloonIcon
    {
        Info = (int)NotificationIcon.Info
    }

    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
        public TaskbarIcon()
        {
            // The icon is created in code and never placed in a window, so it is created here.
            ForceCreate(false);
        }

        public new PopupActivationMode MenuActivation
        {
            get => (PopupActivationMode)base.MenuActivation;
            set => base.MenuActivation = (H.NotifyIcon.Core.PopupActivationMode)value;
        }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            ShowNotification(title, message, (NotificationIcon)symbol);
        }

        public void ShowBalloonTip(string title, string message, Icon customIcon, bool largeIcon)
        {
            ShowNotification(title, message, NotificationIcon.None, customIcon.Handle, largeIcon);
        }

        public void HideBalloonTip()
        {
            ClearNotifications();
        }
    }
}
