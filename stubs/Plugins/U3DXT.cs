// Stand-in for the U3DXT plugin's U3DXT.Utils.Array namespace: TeamIcon imports it and uses nothing from it.
namespace U3DXT.Utils.Array
{
}
