using System.Xml.Linq;

namespace BrariNo
{
    /// <summary>
    /// Object which can be written as an XML tag.
    /// </summary>
    public interface IXElement
    {
        XElement ToXElement();
    }

    /// <summary>
    /// Component which is started and stopped by its host.
    /// </summary>
    public interface IStartStop
    {
        void Start();
        void Stop();
    }
}
