// Device stand-in, part of SimModule (Devices.cs): 006 alarm8KCtrl: alarms of an I-8K AI module.
namespace CommuIO
{
    public partial class SimModule
    {
        private string Answer8KAlarm(string cmd, string aa)
        {
            return null;
        }
    }
}
