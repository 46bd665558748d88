// Device stand-in, part of SimModule (Devices.cs): 013 WDTCtrl: the watchdog (~AA0 ~AA1 ~AA2 ~AA3EVV ~**).
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerWDT(string cmd, string aa)
        {
            return null;
        }
    }
}
