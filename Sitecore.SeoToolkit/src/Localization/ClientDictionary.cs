/*
 * Builds a JavaScript snippet that creates a localizationDictionary object and assigns one string
 * per added key; ToString wraps the snippet in braces.
 */
namespace Sitecore.SeoToolkit.Localization
{
  using System;
  using System.Collections.Generic;
  using System.Text;

  public class ClientDictionary
  {
    private readonly StringBuilder localizationDictionary = new StringBuilder();

    private readonly List<string> keysList = new List<string>();

    public ClientDictionary()
    {
      this.localizationDictionary.Append("var localizationDictionary = new Object;\n");
    }

    public void Add(string key, string value)
    {
      // A null or empty key or value is skipped without being recorded, so a later Add with the
      // same key still succeeds; a key that was already recorded throws.
      if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) return;
      if (this.keysList.Contains(key))
      {
        throw new Exception(string.Format("The item with the same \"{0}\" key is already exist in the dictionary.", key));
      }

      this.keysList.Add(key);

      this.localizationDictionary.Append(string.Format("localizationDictionary[\"{0}\"] = \"{1}\";\n", key, value));
    }

    public override string ToString()
    {
      return "{" + this.localizationDictionary + "}";
    }
  }
}
