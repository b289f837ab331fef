/*
 * Exception types that carry a text message and an integer code, either supplied directly or read
 * from a native CVerboseException record.
 */
using System;

namespace Audio
{
  public class VerboseException : Exception
  {
    public string message;

    public int code;
    public VerboseException(string msg,int code)
    {
      this.message=msg;
      this.code=code;
    }
    public unsafe VerboseException(string prepend,audio.CVerboseException* append)
    {
      // The caller's prefix comes first, then a newline, then the native message; prepend "Open
      // failed" gives "Open failed\n" followed by the native text.
      this.message=prepend+"\n"+new string(NativeMethods.GetString(&append->m_message));
      this.code=append->m_code;
    }
    public unsafe VerboseException(audio.CVerboseException* append)
    {
      this.message=new string(NativeMethods.GetString(&append->m_message));
      this.code=append->m_code;
    }
  }
  public class NotImplementedException : VerboseException
  {
    /// <summary>
    /// Goes through VerboseException(string,int), so the file name becomes message and the line
    /// number becomes code.
    /// </summary>
    public NotImplementedException(string file,int line):
      base(file,line)
    {
    }
  }
  public class MixerTopologyException : VerboseException
  {
    public MixerTopologyException(string msg,int code):
      base(msg,code)
    {
    }
    public unsafe MixerTopologyException(string prepend,audio.CVerboseException* append):
      base(prepend,append)
    {}
    public unsafe MixerTopologyException(audio.CVerboseException* e):
      base(e)
    {}
  }
  
  public class MixerStreamingException : VerboseException
  {
    public MixerStreamingException(string msg,int code):
      base(msg,code)
    {
    }
    public unsafe MixerStreamingException(string prepend,audio.CVerboseException* append):
      base(prepend,append)
    {}
    public unsafe MixerStreamingException(audio.CVerboseException* e):
      base(e)
    {}
  }
}
