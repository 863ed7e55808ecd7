namespace Sitecore.Modules.evveVan.Core
{
  using Sitecore.Globalization;
  using System.Resources;
  using System.Reflection;

  public class ResourceManager
  {
    private static System.Resources.ResourceManager _rm = new System.Resources.ResourceManager(Constants.ResourceName, Assembly.GetExecutingAssembly());

    #region sttaic methods

    /// <summary>
    /// Localizes evveVan string.
    /// </summary>
    /// <param name="resIdentifier">
    /// A resource identifier to localize.
    /// </param>
    /// <returns>
    /// A localized string.
    /// </returns>
    public static string Localize(string resIdentifier)
    {
      // The resource set is searched first. The Sitecore dictionary translation then applies to
      // the text found there, not to the identifier.
      return Translate.Text(_rm.GetString(resIdentifier));
    }

    /// <summary>
    /// The localized message is placed as-is inside the markup of ErrorFormat, after the error
    /// icon.
    /// </summary>
    public static string GetFormattedError(string resIdentifier)
    {
      return string.Format(Constants.ErrorFormat, Localize(resIdentifier));
    }

    #endregion
  }
}
