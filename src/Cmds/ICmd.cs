/*
 * Declares the one-method command contract that Program builds from arguments and then runs.
 */
namespace Ctrip.Mobile.ServiceTool.Cmds
{
    interface ICmd
    {
        void Execute();
    }
}
