// Stand-ins for the parts of the VoxelBusters plug-in that the demo classes and the add-on
// scripts name and use nothing of but their names, and its GetPrintableString.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class AddressBookContact
    {
    }

    public static class StringExtensions
    {
        /// <summary>The string, or "null" for none.</summary>
        public static string GetPrintableString(this string value)
        {
            return value ?? "null";
        }
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : MonoBehaviour
    {
    }
}

namespace VoxelBusters.NativePlugins.DemoApp
{
    internal class Namespace
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView
    {
    }
}
