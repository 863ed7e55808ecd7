/*
 * Runs one link-checking job on a background thread: it reads link elements from an XML request,
 * downloads each URL on its own worker thread and records a LinkInfo per link under that link's
 * controlID. The constructor starts the job thread at once; ProcessLinks hands the nodes to
 * LinksChecker, which caps the number of live workers at SeoController.LinkCheckerThreads and then
 * waits for the rest. Workers write into responseDataDict under _lock, and ProcessedJobInfo takes
 * a snapshot under the same lock, so callers can poll for partial results while the job is still
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;

namespace Sitecore.SeoToolkit.Service
{
    public class Job
    {
        /// <summary>
        /// Set to the job thread's managed thread id, which LinksService uses as the job's key.
        /// </summary>
        private int jobId;
        /// <summary>
        /// Keyed by each worker's managed thread id; only the job thread reads or changes it, so it
        /// is not locked.
        /// </summary>
        private readonly Dictionary<int, Thread> workingThreadsDict = new Dictionary<int, Thread>();
        private Thread newJobThread;
        /// <summary>
        /// Keyed by controlID and written by worker threads; every access goes through _lock.
        /// </summary>
        private readonly Dictionary<string, LinkInfo> responseDataDict = new Dictionary<string, LinkInfo>();
        private readonly object _lock = new object();

        public Job(XmlDocument links)
        {
            responseDataDict.Clear();
            // A background thread does not keep the process alive while links are still being
            // checked.
            newJobThread = new Thread(ProcessLinks) { IsBackground = true };
            newJobThread.Start(links);
            jobId = newJobThread.ManagedThreadId;
        }


        public int Id
        {
            get { return jobId; }
        }

        public JobInfo ProcessedJobInfo
        {
            get
            {
                // Waits at most 1.5 seconds for the job to end, so a poll returns either the final
                // results or whatever has been collected after that wait.
                newJobThread.Join(1500);
                JobInfo ji = new JobInfo();
                lock (_lock)
                {                    
                    // IsAlive and the copied list are read inside one lock, so a finished job
                    // always reports every worker's result.
                    ji.IsFinishedJob = !newJobThread.IsAlive;
                    ji.LinksList = new List<LinkInfo>(responseDataDict.Values);
                }
                return ji;
            }
        }
        #region synchrone processing
        /// <summary>
        /// Loads the links from the request document and checks them
        /// </summary>
        private void ProcessLinks(object links)
        {
            // If the argument is not an XmlDocument or has no links element, the thread just ends
            // and the job reports as finished with no links.
            XmlDocument requestDataDocument = links as XmlDocument;
            if (requestDataDocument != null)
            {
                //load links for processing
                XmlNode linksList = requestDataDocument.DocumentElement.SelectSingleNode("links");
                if (linksList != null)
                {
                    // Shim casts the untyped XmlNodeList items so they can fill a typed list.
                    List<XmlNode> links2BChecked = new List<XmlNode>(Shim<XmlNode>(linksList.SelectNodes("link")));
                    LinksChecker(links2BChecked);
                }
            }
        }

        #endregion

        private IEnumerable<T> Shim<T>(IEnumerable enumerable)
        {
            foreach (object item in enumerable)
            {
                yield return (T)item;
            }
        }

        /// <summary>
        /// Process the links from linksDict
        /// </summary>
        private void LinksChecker(List<XmlNode> linksList)
        {            
            workingThreadsDict.Clear();        
            for (int i = 0; i < linksList.Count; i++ )
            {
                // Example: with a limit of 4 and ten links, the fifth link waits here until one of
                // the first four workers has ended.
                if (workingThreadsDict.Count >= SeoController.LinkCheckerThreads)
                {
                    ReleaseFreeWorkingThreads();
                }
                CreateNewWorkingThread(linksList[i]);                
            }

            // waiting for running threads
            foreach(var workingThread in workingThreadsDict.Values)
            {
                workingThread.Join();
            }                          
        }

        private void CreateNewWorkingThread(XmlNode linkNode)
        {
            Thread newThread = new Thread(DownloadString);
            workingThreadsDict.Add(newThread.ManagedThreadId, newThread);
            newThread.Start(linkNode);
        }

        private void ReleaseFreeWorkingThreads()
        {
            // Polls every 5 ms until at least one worker has ended and the count drops below the
            // limit.
            while (workingThreadsDict.Count >= SeoController.LinkCheckerThreads)
            {
                Thread.Sleep(5);
                // Iterates over a copy because entries cannot be removed from a dictionary while
                // it is being enumerated.
                var workingThreads = new List<Thread>(workingThreadsDict.Values);
                foreach(Thread workingThread in workingThreads )
                {
                    if (!workingThread.IsAlive)
                        workingThreadsDict.Remove(workingThread.ManagedThreadId);
                }
            }            
        }

        private void DownloadString(object state)
        {
            var linkNode = state as XmlNode;
            if (linkNode != null)
            {
                // Expects a node shaped like a link element with a controlID attribute whose first
                // child holds the URL text.
                var controlId = linkNode.Attributes["controlID"].Value;
                var url = linkNode.ChildNodes[0].Value;
                var html = string.Empty;

                try
                {
                    using (var client = new System.Net.WebClient())
                    {
                        html = client.DownloadString(url);
                    }
                }
                catch (System.Net.WebException ex)
                {
                    // A failed download is stored as an error entry with the exception message,
                    // and the return keeps a success entry from also being added.
                    lock (_lock)
                    {
                        responseDataDict.Add(controlId, new LinkInfo(controlId, true, ex.Message));
                    }
                    return;
                }
                catch (ArgumentException ex)
                {
                    lock (_lock)
                    {
                        responseDataDict.Add(controlId, new LinkInfo(controlId, true, ex.Message));
                    }
                    return;
                }

                lock (_lock)
                {
                    // A successful download is stored as a non-error entry that reports the length
                    // of the downloaded string.
                    responseDataDict.Add(controlId, new LinkInfo(controlId, false, String.Format("{0} bytes", html.Length)));
                }
            }
        }
    }   
}
