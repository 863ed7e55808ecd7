/*
 * Enumerates two choices, All and MoreThanOnce, with underlying values 0 and 1.
 */
namespace Sitecore.SeoToolkit.Service
{
  public enum KeywordOccurrence
  {
    All,
    MoreThanOnce
  }
}
