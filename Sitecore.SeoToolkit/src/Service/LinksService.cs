/*
 * Serves one polling request for link checking: it URL-decodes and parses the XML request, either
 * starts a new Job or finds a running one by its jobID, and serializes the results collected so
 * far as JSON. A first request without a jobID starts a job and gets its id back; later requests
 * pass that id to poll the same job until isFinishedCurrentJob is "true".
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web;
using System.Text;
using System.Globalization;

namespace Sitecore.SeoToolkit.Service
{
    public class LinksService
    {
        /// <summary>
        /// Static, so jobs outlive a single request and are shared by all of them; every access
        /// goes through a lock on this dictionary.
        /// </summary>
        private static Dictionary<int, Job> jobsDict = new Dictionary<int, Job>();

        private string requestData;
        private readonly XmlDocument requestDataDocument;

        private List<LinkInfo> responseData  = new List<LinkInfo>();
        private int currentJobId;
        private bool isFinishedCurrentJob;

        public LinksService(string requestData)
        {
            responseData.Clear();
            currentJobId = -1;
            isFinishedCurrentJob = false;
            this.requestData = HttpUtility.UrlDecode(requestData);
            // Empty input starts no job, so Respond returns an empty links array with jobID "-1".
            if (!string.IsNullOrEmpty(this.requestData))
            {
                requestDataDocument = new XmlDocument();
                // With no resolver, external DTDs and entities in the request are not fetched.
                requestDataDocument.XmlResolver = null;
                requestDataDocument.LoadXml(this.requestData);
                ProcessJob();
            }
        }

        #region Asynchrone processing

        /// <summary>
        /// Reads the job id from the request data, starts a new job if needed
        /// and collects the links processed so far.
        /// </summary>
        private void ProcessJob()
        {
            XmlNode jobIdNode = requestDataDocument.DocumentElement.SelectSingleNode("jobID");
            if (jobIdNode != null)
            {
                // int.Parse throws if the jobID text is not an integer.
                currentJobId = int.Parse(jobIdNode.FirstChild.Value);
            }

            Job job;
            lock (jobsDict)
            {
                // A missing id or one that is not in the registry starts a new job from this same
                // request document.
                if (currentJobId == -1 || !jobsDict.ContainsKey(currentJobId))
                {
                    Job newJob = new Job(requestDataDocument);
                    currentJobId = newJob.Id;
                    jobsDict[newJob.Id] = newJob;
                }

                job = jobsDict[currentJobId];
            }

            // Read outside the lock, so the up-to-1.5-second wait inside ProcessedJobInfo does not
            // block other requests.
            JobInfo ji = job.ProcessedJobInfo;
            responseData = ji.LinksList;
            isFinishedCurrentJob = ji.IsFinishedJob;
        }
        #endregion



        /// <summary>
        /// Returns links checking results in json format
        /// </summary>
        /// <returns>links checking results in json format</returns>
        public String Respond()
        {
            // prepare response to async call
            StringBuilder json = new StringBuilder();
            // Produces, for example, {"links": [a, b], "jobID": "12", "isFinishedCurrentJob":
            // "false"}, with the id and the flag written as quoted strings.
            json.Append("{\"links\": ");
            json.Append("[");

            bool first = true;
            foreach (var linkInfo in responseData)
            {
                // Puts a comma before every entry except the first.
                if (first)
                    first = false;
                else
                    json.Append(", ");

                json.Append(linkInfo.ToJson());
            }

            json.Append("], ");
            json.Append("\"jobID\": ");
            json.Append("\"" + currentJobId.ToString() + "\", ");

            json.Append("\"isFinishedCurrentJob\": ");
            json.Append("\"" + Bool(isFinishedCurrentJob) + "\"");
            json.Append("}");

            return json.ToString();
        }

        /// <summary>
        /// Uses the invariant culture and lowercases the result, so true becomes "true" to match
        /// JSON style.
        /// </summary>
        private string Bool(IConvertible value)
        {
            return value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
        }
    }
}
