/*
 * Static wrappers that look up module settings by name in Sitecore configuration. Each getter
 * reads the setting again on every access.
 */
namespace Sitecore.Modules.evveVan.Core
{
  using System.Configuration;
  using Sitecore.Configuration;

  public class evveVanSettings
  {
    /// <summary>
    /// evveVanEngine and evveVanIndexer both pass this value through MainUtil.MapPath.
    /// </summary>
    public static string evveVanIndexFolder
    {
      get
      {
        return Sitecore.Configuration.Settings.GetSetting("evveVanIndexFolder");
      }
    }

    public static string evveVanIndexName
    {
      get
      {
        return Sitecore.Configuration.Settings.GetSetting("evveVanIndexName");
      }
    }

    public static bool evveVanSynopsis
    {
      get
      {
        // Defaults to "false" when the setting is absent. bool.Parse throws on any value other
        // than true or false, in any letter case.
        return bool.Parse(Sitecore.Configuration.Settings.GetSetting("evveVanSynopsis", "false"));
      }
    }

    public static string evveVanEngine
    {
      get
      {
        return Sitecore.Configuration.Settings.GetSetting("evveVanEngine");
      }
    }

    public static string evveVanIndexer
    {
      get
      {
        return Sitecore.Configuration.Settings.GetSetting("evveVanIndexer");
      }
    }
  }
}
