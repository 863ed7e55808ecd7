namespace Sitecore.Modules.evveVan.Core
{
  using global::evveVan.Engine;

  using Sitecore.SecurityModel.License;

  /// <summary>
  /// Enables the creation of a search index.
  /// </summary>
  public class evveVanIndexer : IIndexer
  {
      #region Fields

      /// <summary>
      /// Server object used in the evveVan API
      /// </summary>
      protected global::evveVan.Engine.Server m_server = null;

      /// <summary>
      /// IndexJob object used in the evveVan API
      /// </summary>
      protected IndexJob m_indexer = null;

      #endregion

      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="evveVanIndexer"/> class.
      /// </summary>
      public evveVanIndexer()
      {
          string moduleName = "SiteCore.evveVan";
          License.DemandModule(moduleName);

          m_indexer = new IndexJob();
          this.IndexFolder = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder);
          this.IndexName = evveVanSettings.evveVanIndexName;
          m_indexer.ActionAdd = true;
          m_indexer.ActionCompress = true;
          m_indexer.ActionRemoveDeleted = true;
          m_indexer.CreateRelativePaths = true;
          m_indexer.FoldersToIndex.Add(this.IndexFolder);
      }

        #endregion

      #region Properties
      /// <summary>
      /// Gets or sets the index folder.
      /// </summary>
      /// <value>The index folder.</value>
      public string IndexFolder
      {
          get
          {
              return m_indexer.IndexPath;
          }

          set
          {
              m_indexer.IndexPath = value;
          }
      }

      /// <summary>
      /// Gets or sets the name of the index to access.
      /// </summary>
      /// <value>The name of the index.</value>
      public string IndexName
      {
          get
          {
              return string.Empty;
          }

          set
          {
          }
      }
      #endregion
      #region Methods
      #region IIndexer Members

      /// <summary>
      /// Returns the indexing engine implementation
      /// </summary>
      /// <returns>Indexer implementation.</returns>
      public object Implementation()
      {
          return m_indexer;
      }

      /// <summary>
      /// Executes the indexing operation
      /// </summary>
      public void Execute()
      {
          m_indexer.Execute();
      }

      #endregion
      #endregion
  }
}
