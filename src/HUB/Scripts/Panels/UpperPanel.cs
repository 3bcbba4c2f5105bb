/*
 * Panel that adds no members to PanelBase.
 */
using Shared.WindowSystem;

namespace HUB.Scripts.Panels
{
    public class UpperPanel : PanelBase
    {
    }
}
