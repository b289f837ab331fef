/*
 * Exception type with no message or code, built only without arguments.
 */
namespace Audio
{
  public class UnmanagedWrapperException : System.Exception
  {
    public UnmanagedWrapperException()
    {
    }
  }
}
