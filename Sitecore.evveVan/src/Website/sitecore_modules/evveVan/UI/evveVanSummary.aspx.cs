/*
 * Shows the summary of the last index update by reading an HTML file from the configured index
 * folder and placing its first table in SummaryBox. After the summary is read, CopyErrorFile
 * copies the matching error report into the site's temp folder and removes its first link. The
 * summary's link to that report is given a target attribute. A missing, unreadable or inaccessible
 * file shows a localized error in place of the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Sitecore.Modules.evveVan.UI
{
    using Sitecore.Modules.evveVan.Core;
    using Sitecore.Text;
    using Sitecore.Web.UI.HtmlControls;
    using Sitecore.Web.UI.Sheer;

    public class evveVanSummary : BaseForm
	{
		protected Border SearchSummary;
		protected Border SearchResults;
		protected Scrollbox SummaryBox;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Runs only on the first load of the page; Sheer events skip it.
			if (Context.ClientPage.IsEvent) return;

      if (evveVanSettings.evveVanIndexFolder == string.Empty) 
      {
        SummaryBox.Controls.Add(new LiteralControl(ResourceManager.GetFormattedError("SUMMARY_EMPTY_SETTING")));
        return;
      }

			string file = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder) + "/Index_LastUpdateSummary.htm";

			string html = string.Empty;
			StreamReader sr = null;

			try
			{
				sr = new StreamReader(file);
				html = sr.ReadToEnd();
				// Exceptions thrown while copying the error file are caught by the same handlers
				// below. Because html is already set, the table is still shown with the error
				// message.
				CopyErrorFile();
			}
			catch (FileNotFoundException)
			{
        SummaryBox.Controls.Add(new LiteralControl(ResourceManager.GetFormattedError("SUMMARY_FILE_NOT_FOUND")));
			}
			catch (UnauthorizedAccessException)
			{
        SummaryBox.Controls.Add(new LiteralControl(ResourceManager.GetFormattedError("SUMMARY_FILE_ACCESS_DENIED") + " " + file));
			}
      catch (IOException)
      {
        SummaryBox.Controls.Add(new LiteralControl(ResourceManager.GetFormattedError("SUMMARY_FILE_INVALID_PATH") + " " + file));
      }
			finally 
			{
				if (sr != null) 
					sr.Close();
			}			

			if(html == string.Empty) return;
			
			// Keeps only the text from the first "<table" to the end of the first "</table>". The
			// search ignores case.
			int tabStart = html.ToLower().IndexOf("<table".ToLower());
			int tabEnd = html.ToLower().IndexOf("</table>".ToLower());
			html = html.Substring(tabStart, tabEnd - tabStart + "</table>".Length);
			// The +1 steps over one character after the error file's name, such as the closing
			// quote of the href, so the attribute is inserted after it.
			int n = html.IndexOf("Index_LastUpdateErrors.htm") + "Index_LastUpdateErrors.htm".Length + 1;
			html = html.Insert(n," target='blank'");
			HtmlGenericControl ctrl = new HtmlGenericControl();
			ctrl.InnerHtml = html;
      SummaryBox.Controls.Add(ctrl);
		}

		/// <summary>
		/// Removes html code for the backlink.
		/// </summary>
		private string RemoveBackLink(string html)
		{
			// Removes only the first anchor, from its "<a href" to the first "</a>".
			int startIndex = html.IndexOf("<a href");
			int endIndex = html.IndexOf("</a>") + "</a>".Length;
			html = html.Remove(startIndex, endIndex-startIndex);

			return html;
		}

		private void CopyErrorFile()
		{
			string errorFile = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder) + "/Index_LastUpdateErrors.htm";
			string newErrorFile = MainUtil.MapPath("temp") + "/Index_LastUpdateErrors.htm";

      var siteUrl = Context.Site.VirtualFolder;  //Need this for web sites without a root
      // The site's virtual folder is stripped out of the mapped temp path.
      newErrorFile = newErrorFile.Replace(siteUrl, "");

			// Creates the temp file and its folder when either is missing. CopyTo with overwrite
			// then replaces the file's content.
			if(!File.Exists(newErrorFile)){
				FileInfo fi = new FileInfo(newErrorFile);
				Directory.CreateDirectory(fi.Directory.ToString());
				FileStream dstStream = File.Create(newErrorFile);
				dstStream.Close();
			}

			//Move the file to sitecore\temp folder so it will be accessible from the web
			FileInfo sourceFile = new FileInfo(errorFile);
			sourceFile.CopyTo(newErrorFile, true);
            
			//Open the error file and modify it.
			StreamReader sr = new StreamReader(newErrorFile);
			string html = "";
			try
			{
				html = sr.ReadToEnd();
			}
			finally 
			{
				sr.Close();
			}

			// The copied report is read, has its first link removed, and is written back in place.
			html = RemoveBackLink(html);
			
			StreamWriter sw = new StreamWriter(newErrorFile);
			try
			{
				sw.Write(html);
			}
			finally 
			{
				sw.Close();
			}
		}
	}
}
