/*
 * Exception for mixer configuration errors, carrying a message and a numeric code.
 */
namespace Audio
{
    public class MixerConfigurationException : VerboseException
    {
        public MixerConfigurationException(string msg, int code) : base(msg, code) { }
    }
}
