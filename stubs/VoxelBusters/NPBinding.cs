// Stand-in for the VoxelBusters native plug-in's entry points: NPBinding's one store and one
// game service, and NPSettings, whose products are the game's own settings, read from
// NPSettings.txt beside the program.
using System;
using System.IO;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        public static Billing Billing = new Billing();
        public static GameServices GameServices = new GameServices();
    }

    public static class NPSettings
    {
        public static BillingSettings Billing = new BillingSettings();
    }

    public class BillingSettings
    {
        /// <summary>One product a line of NPSettings.txt, in that order.</summary>
        public BillingProduct[] Products = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "NPSettings.txt"))
            .Where(line => line.Trim().Length > 0)
            .Select(line => new BillingProduct { ProductIdentifier = line.Trim() })
            .ToArray();
    }
}
