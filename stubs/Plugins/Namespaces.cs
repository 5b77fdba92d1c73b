// Stands in for the plug-in namespaces the game names in `using` lines but takes nothing from (Prime31 REST kit, VoxelBusters native plug-ins, the maker's server API).
namespace P31RestKit
{
	internal static class Namespace
	{
	}
}

namespace VoxelBusters.NativePlugins
{
	internal static class Namespace
	{
	}
}

namespace GameServerAPIV3
{
	internal static class Namespace
	{
	}
}
