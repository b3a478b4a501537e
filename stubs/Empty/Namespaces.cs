// Stand-in for PowerTools, Sapi and the Anti-Cheat Toolkit: empty declarations so that the game's using lines resolve.
namespace PowerTools
{
    internal class PowerToolsNamespace
    {
    }
}

namespace Sapi
{
    internal class SapiNamespace
    {
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal class ObscuredTypesNamespace
    {
    }
}
