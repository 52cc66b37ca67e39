using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IUAFIResponse
  {
    /// <summary>
    /// Success and StatusText summarise the client run; Messages holds the ids of the messages it
    /// fetched.
    /// </summary>
    bool Success { get; set; }

    string StatusText { get; set; }

    IList<string> Messages { get; set; }
  }
}
