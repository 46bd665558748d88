// Device stand-in, part of SimModule (Devices.cs): 012 TSL: the stack light.
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerStackLight(string cmd, string aa)
        {
            return null;
        }
    }
}
