// Replacement for the Summoner framework's assets and database (not the framework): there are no
// assets to load, and DBMgr opens a LiteDB file beside the program through the LiteDB package.
using LiteDB;
using System;
using System.IO;

namespace Summoner
{
    public static class AssetManager
    {
        /// <summary>
        /// There are no asset bundles to load, so it calls back at once.
        /// </summary>
        public static void Init(Action callback)
        {
            callback();
        }
    }

    public static class AssetPath
    {
        public static string NetPath;
    }
}

namespace Summoner.DB
{
    public class DBMgr
    {
        public static DBMgr Instance { get; } = new DBMgr();

        public static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "Game.db");

        public LiteDatabase Database { get; private set; }

        public void Init()
        {
            Database ??= new LiteDatabase(FilePath);
        }

        public void Dispose()
        {
            Database?.Dispose();
            Database = null;
        }
    }
}

namespace Summoner.Network
{
}

namespace ULogger
{
}
