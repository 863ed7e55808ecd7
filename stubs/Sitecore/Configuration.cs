// Stand-in for the Sitecore host's API (Sitecore.Kernel): settings and the database factory.
namespace Sitecore.Configuration
{
  using System.Collections.Generic;
  using System.Configuration;
  using Sitecore.Data;

  public static class Settings
  {
    public static string GetSetting(string name)
    {
      return GetSetting(name, string.Empty);
    }

    public static string GetSetting(string name, string defaultValue)
    {
      if (System.Web.Hosting.HostingEnvironment.IsHosted)
      {
        return ConfigurationManager.AppSettings[name] ?? defaultValue;
      }

      // outside a hosted site System.Web would look for a Web.config: the running config is read directly
      var map = new ExeConfigurationFileMap { ExeConfigFilename = System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
      KeyValueConfigurationElement setting = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings[name];
      return setting != null ? setting.Value : defaultValue;
    }
  }

  public static class Factory
  {
    private static readonly Dictionary<string, Database> databases = new Dictionary<string, Database>();

    public static Database GetDatabase(string name)
    {
      lock (databases)
      {
        Database database;
        if (!databases.TryGetValue(name, out database))
        {
          databases[name] = database = new Database(name);
        }

        return database;
      }
    }
  }
}
