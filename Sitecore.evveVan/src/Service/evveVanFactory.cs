/*
 * Creates the search engine and the indexer by reflection from the type names in evveVanSettings.
 * Each method returns null when the setting is empty, the type cannot be resolved, or the created
 * object does not implement the expected interface.
 */
namespace Sitecore.Modules.evveVan.Core
{
  using System;

  public class evveVanFactory
  {
    /// <summary>
    /// Creates a search engine.
    /// </summary>
    /// <returns>The search engine.</returns>
    public static ISearch CreateSearchEngine()
    {
      ISearch engine = null;

      string className = evveVanSettings.evveVanEngine;
      if (className != null && className != string.Empty)
      {
        // This overload of Type.GetType returns null rather than throwing when the name cannot be
        // resolved.
        Type engineType = Type.GetType(className);

        if (engineType != null)
        {
          // Runs the type's public parameterless constructor, so evveVanEngine's license demand
          // and job setup happen here.
          engine = Activator.CreateInstance(engineType, null) as ISearch;
        }
      }

      return engine;
    }

    /// <summary>
    /// Creates the indexer.
    /// </summary>
    /// <returns>The indexer.</returns>
    public static IIndexer CreateIndexer()
    {
      IIndexer indexer = null;

      string className = evveVanSettings.evveVanIndexer;
      if (className != null && className != string.Empty)
      {
        Type engineType = Type.GetType(className);

        if (engineType != null)
        {
          indexer = Activator.CreateInstance(engineType) as IIndexer;
        }
      }

      return indexer;
    }
  }
}
