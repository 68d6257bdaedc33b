/*
 * Values passed to EventManager.UpdateStarterPack listeners.
 */
namespace Velvomex.Ohsheep.Events
{
    public enum StarterPackEvent
    {
        StartCounter,
        StarterPackUnInitialize
    }
}
