/*
 * Empty demo class; all behaviour comes from NPDisabledFeatureDemo.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class CloudServicesDemo : NPDisabledFeatureDemo
	{
	}
}
