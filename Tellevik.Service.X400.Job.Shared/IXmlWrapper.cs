using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IXmlWrapper
  {
    /// <summary>
    /// Reads typed values by XPath; Update (re)loads the file, and must run before the first read.
    /// </summary>
    T GetElementByXPath<T>(string xPath);

    IList<T> GetElementsByXPath<T>(string xPath);

    void Update();
  }
}
