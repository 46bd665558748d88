// Device stand-in, part of SimModule (Devices.cs): 004 DOAlarmCtrl: digital outputs and alarms of AI modules.
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerAlarm(string cmd, string aa)
        {
            return null;
        }
    }
}
