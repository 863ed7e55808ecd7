/*
 * Reads the AllowDublicates checkbox from the module item in the master database, with security
 * checks turned off for the read. Returns false when the item is missing.
 */
using Sitecore.Configuration;
using Sitecore.SecurityModel;
using Sitecore.Data;

namespace Sitecore.Modules.evveVan.Core
{
    public class Settings
    {
        public static bool AllowDublicates
        {
            get
            {
                using (SecurityDisabler securityDisabler = new SecurityDisabler())
                {
                    Database masterDb = Factory.GetDatabase("master");
                    Data.Items.Item itm = masterDb.Items["/sitecore/system/modules/evveVan"];

                    if (itm != null)
                    {
                        // Only the stored value "1" counts as true. When it is true,
                        // BuildSearchResults removes duplicates by _filename instead of the first
                        // 38 characters of scID.
                        return itm.Fields["AllowDublicates"].Value == "1";
                    }
                    else
                        return false;
                }
            }
        }
    }
}
