/*
 * Disposable EDIFACT stream: Write takes a head string plus a list of string arrays.
 */
using System;
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IEDIFACTParserStream: IDisposable
  {
    string MessageType { get; set; }

    void Write(string head, List<string[]> tail);
  }
}
