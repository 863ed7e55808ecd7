/*
 * Declares a contract that splits a text into a list of string tokens.
 */
using System.Collections.Generic;

namespace Sitecore.SeoToolkit.Extensions
{
  public interface IKeywordsTokenizer
  {
    List<string> Tokenize(string text);
  }
}
