/*
 * Reads the saved wool level, which is 1 when none is stored.
 */
namespace Velvomex.Ohsheep.Game
{
    using Database;

    public class LevelProgressionController
    {
        public int WoolLevel
        {
            get { return DatabaseManager.GetInt("WoolLevel", 1); }
        }
    }
}
