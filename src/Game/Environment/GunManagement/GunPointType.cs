/*
 * Where a gun is mounted: the main point or either side.
 */
namespace Game.Environment.GunManagement
{
    public enum GunPointType
    {
        Main,
        SideLeft,
        SideRight
    }
}
