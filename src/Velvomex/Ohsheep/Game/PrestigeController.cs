/*
 * Holds the prestige count read once at construction, or 0 when none is stored.
 */
namespace Velvomex.Ohsheep.Game
{
    using Database;

    public class PrestigeController
    {
        public int prestigeCount = DatabaseManager.GetInt("PrestigeCount", 0);
    }
}
