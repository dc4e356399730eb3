/*
 * Downloads update files over HTTP from a base URL into local folders, reporting progress and
 * messages through one shared xUpdateControl set by Initialize. The blocking overloads call
 * WebClient.DownloadFile, while Download starts WebClient.DownloadFileAsync and leaves the outcome
 * to the Completed and ProgressChanged handlers. All calls share the static downloadState and
 * downloadError, so only one download can be tracked at a time, and callers read downloadState to
 * learn the result.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using xLab.Common;

namespace xUpdate.Framework
{
   public static class WebDownload
   {
      static xUpdateControl controlName { get; set; }
      public static string downloadError { get; set; }
      public static DownloadState downloadState { get; set; }
      /// <summary>
      /// The XUPDATE_URL environment variable overrides the default base. Relative paths are
      /// appended to it directly, so it must end with a slash.
      /// </summary>
      public static string oUrl = Environment.GetEnvironmentVariable("XUPDATE_URL") ?? "http://www.updates.example/downloads/";

      /// <summary>
      /// Call this before LastModified, which uses the control without a null guard. It also resets
      /// downloadState to None.
      /// </summary>
      public static void Initialize(xUpdateControl name)
      {
         controlName = name;
         downloadState = DownloadState.None;
      }

      /// <summary>
      /// Returns the server's Last-Modified header time for the file. The result is
      /// DateTime.MinValue when the header is absent or unparseable, and DateTime.MaxValue when the
      /// request itself throws.
      /// </summary>
      public static DateTime LastModified(string filepath_)
      {
         controlName.rtbAdd($"    Checking Last Modified Data Time for {oUrl} {filepath_}", false);
         DateTime date = DateTime.MinValue;
         try
         {
            var request = new WebClient();
            // Only the response headers are used; the stream is opened and disposed without
            // reading the body.
            using (var response = request.OpenRead(oUrl + filepath_))
            {
               string lastModified = request.ResponseHeaders["last-Modified"];
               DateTime.TryParse(lastModified, out date);
            }
         }
         catch (Exception)
         {
            date = DateTime.MaxValue;
         }
         return date;
      }

      /// <summary>
      /// Starts the asynchronous Download and blocks until Completed or the error path moves
      /// downloadState away from Downloading. It then fetches the same URL synchronously into
      /// Item3.
      /// </summary>
      public static void DownloadWait(Tuple<string, string, string> item_) //   (ftpPath, fileName, dstPath)
      {
         downloadState = DownloadState.Downloading;
         Download(item_);
         while (downloadState == DownloadState.Downloading) { };
         controlName.rtbAdd($"    downloading File: {item_.Item2} To {item_.Item3}", false);
         WebClient webClient = new WebClient();

         Uri dlUri = new Uri($"{oUrl}{item_.Item1.Replace('\\', '/')}/{item_.Item2}");
         controlName.rtbAdd($"   {dlUri.ToString()}", false);
         webClient.DownloadFile(dlUri, Path.Combine(item_.Item3, item_.Item2));
      }

      /// <summary>
      /// Blocking download. On success downloadState becomes Complete; on any exception the message
      /// goes to downloadError and downloadState becomes Error. Passing useControl false suppresses
      /// all UI output.
      /// </summary>
      public static void DownloadWait(xUpdateDownload item_, bool useControl = true)
      {
         downloadError = string.Empty;

         if (useControl)
            controlName.InvokeIfRequired(code =>
            {
               controlName.ResetProgress();
               controlName.rtbAdd($"    downloading File: {item_.fileName} To: {item_.dstPath}", false);
            });

         if (!Directory.Exists(item_.dstPath))
            Directory.CreateDirectory(item_.dstPath);

         WebClient webClient = new WebClient();

         // Backslashes in ftpPath become slashes, so ftpPath bin\x86 with fileName a.dll gives the
         // base followed by bin/x86/a.dll.
         Uri dlUri = new Uri($"{oUrl}{item_.ftpPath.Replace('\\', '/')}/{item_.fileName}");
         if (useControl)
            controlName.InvokeIfRequired(code => controlName.rtbAdd($"    {dlUri.ToString()}", false));

         downloadError = string.Empty;
         downloadState = DownloadState.Downloading;

         try
         {
            webClient.DownloadFile(dlUri, Path.Combine(item_.dstPath, item_.fileName));
         }
         catch (Exception ex)
         {
            if (useControl)
               controlName.InvokeIfRequired(code => controlName.rtbAdd($"Error Downloading: {ex.Message}", false));
            downloadError = ex.Message;
            downloadState = DownloadState.Error;
            return;
         }
         downloadState = DownloadState.Complete;
      }

      /// <summary>
      /// Starts a background download and returns at once. It does not set downloadState to
      /// Downloading, so a caller that polls must set it first, as the Tuple DownloadWait does.
      /// </summary>
      public static void Download(xUpdateDownload item_, bool useControl = true)
      {
         downloadError = string.Empty;

         if (useControl)
            controlName.InvokeIfRequired(code =>
            {
               controlName.ResetProgress();
               controlName.rtbAdd($"    downloading File: {item_.fileName} To: {item_.dstPath}", false);
            });

         if (!Directory.Exists(item_.dstPath))
            Directory.CreateDirectory(item_.dstPath);

         try
         {
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

            Uri dlUri = new Uri($"{oUrl}{item_.ftpPath.Replace('\\','/')}/{item_.fileName}");
            if(useControl)
               controlName.InvokeIfRequired(code => controlName.rtbAdd($"    {dlUri.ToString()}", false));

            // Errors during the transfer arrive in Completed through e.Error rather than in the
            // catch below.
            webClient.DownloadFileAsync(dlUri, Path.Combine(item_.dstPath, item_.fileName));
         }
         catch (Exception ex)
         {
            if (useControl)
               controlName.InvokeIfRequired(code =>
               {
                  controlName.ResetProgress();
                  controlName.rtbAdd($" *** webClient Download fault:", false);
                  controlName.rtbAdd(ex.Message, false);
               });
            downloadState = DownloadState.Error;
         }
      }

      /// <summary>
      /// Works like the xUpdateDownload overload, with Item1 as the server path, Item2 as the file
      /// name and Item3 as the target folder. It always writes to the control.
      /// </summary>
      public static void Download(Tuple<string, string, string> item_) //   (ftpPath, fileName, dstPath)
      {
         downloadError = string.Empty;

         controlName.InvokeIfRequired(code =>
         {
            controlName.ResetProgress();
            controlName.rtbAdd($"    downloading File: {item_.Item2} To: {item_.Item3}", false);
         });

         if (!Directory.Exists(item_.Item3))
            Directory.CreateDirectory(item_.Item3);

         try
         {
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            Uri dlUri = new Uri($"{oUrl}{item_.Item1.Replace('\\', '/')}/{item_.Item2}");
            if (controlName != null)
               controlName.InvokeIfRequired(code => controlName.rtbAdd($"    {dlUri.ToString()}", false));

            webClient.DownloadFileAsync(dlUri, Path.Combine(item_.Item3, item_.Item2));
         }
         catch (Exception ex)
         {
            controlName.InvokeIfRequired(code =>
            {
               controlName.ResetProgress();
               controlName.rtbAdd($" *** webClient Download fault:", false);
               controlName.rtbAdd(ex.Message, false);
            });
            downloadState = DownloadState.Error;
         }
      }

      /// <summary>
      /// Forwards the percentage to the control on its UI thread, and does nothing before
      /// Initialize.
      /// </summary>
      private static void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
      {
         if (controlName != null)
            controlName.InvokeIfRequired(code => controlName.IncProgress(e.ProgressPercentage));
      }

      /// <summary>
      /// Runs when an async transfer ends and is the only place the async path sets Complete. A
      /// failure's message is kept in downloadError.
      /// </summary>
      private static void Completed(object sender, AsyncCompletedEventArgs e)
      {
         downloadError = string.Empty;
         if (e.Error != null)
         {
            downloadError = e.Error.Message;
            downloadState = DownloadState.Error;
         }
         else
            downloadState = DownloadState.Complete;
      }
   }
}
