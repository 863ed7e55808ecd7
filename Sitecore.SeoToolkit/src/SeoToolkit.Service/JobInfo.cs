using System.Collections.Generic;

namespace Sitecore.SeoToolkit.Service
{
    /// <summary>
    /// Contains list of links processed data and boolean values indicating that current Job is finished.
    /// </summary>
    public class JobInfo
    {
        private List<LinkInfo> linksInfoList;
        private bool isFinishedJob;

        /// <summary>
        /// A new job starts unfinished with an empty list.
        /// </summary>
        public JobInfo()
        {
            isFinishedJob = false;
            linksInfoList = new List<LinkInfo>();
        }

        /// <summary>
        /// Stores the given list itself, not a copy, so later changes by the caller show up here.
        /// </summary>
        public JobInfo(List<LinkInfo> linksList, bool jobFinished)
        {
            linksInfoList  = linksList;
            isFinishedJob = jobFinished;
        }

        /// <summary>
        /// Processed links list
        /// </summary>
        public List<LinkInfo> LinksList
        {
            get { return linksInfoList; }
            set { linksInfoList = value; }
        }

        /// <summary>
        /// boolean value indicating that current Job is finished
        /// </summary>
        public bool IsFinishedJob
        {
            get { return isFinishedJob; }
            set { isFinishedJob = value; }            
        }
    }
}
