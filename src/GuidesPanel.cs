/*
 * A window that adds nothing to wqWindowCustomClip.
 */
namespace TimeManagerEngine
{
    public class GuidesPanel : wqWindowCustomClip
    {
    }
}
