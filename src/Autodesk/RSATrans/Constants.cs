/*
 * Holds shared fixed strings: a model type name, a rigid-link label, the config file name and two
 * template file names.
 */
namespace Autodesk.RSATrans
{
  public static class Constants
  {
    public static readonly string ModelTypeSpaceFrameStr = "SPACE_FRAME";
    public static readonly string RigidLinkLabel = "Fully_Fixed";
    public static readonly string ConfigFilename = "config.json";
    public static readonly string FrameTemplate = "frame3d.rtt";
    public static readonly string ShellTemplate = "shell.rtt";
  }
}
