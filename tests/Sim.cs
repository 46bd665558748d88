using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANNOTRA.Tests
{
    /// <summary>Builds the CIO of a simulated module as the host stand-in does, on a fresh bus.</summary>
    public static class Sim
    {
        public static CIO IO(string id)
        {
            SimBus.Reset();
            CIO io = new CIO();
            Document.LoadModuleINI(id, ref io);
            SimBus.Place(io, SimBus.FindByID(id));
            return io;
        }
    }
}
