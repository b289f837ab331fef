/*
 * Hardware profile type with an empty parameterless constructor and no members.
 */
namespace Audio
{
  public class HardwareProfile
  {
    public HardwareProfile()
    {}
  }
}
