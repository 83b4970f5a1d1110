// Stand-in for MiniJSON (not the real library): the project only writes `using MiniJSON;` and uses none of it.
// A namespace with no type in it does not reach another assembly, so it holds one internal placeholder.
namespace MiniJSON
{
	internal static class Placeholder { }
}
