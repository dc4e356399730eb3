/*
 * Runs single FTP operations against one host with fixed credentials: transfers, delete, rename,
 * directory creation, size, timestamp and listings. Each public method clears _ftpError, builds a
 * fresh request through createWebRequest into the shared ftpRequest field, sets its Method and
 * sends it. Exceptions are caught, and their message is kept in _ftpError instead of being thrown,
 * so callers check FtpError or the return value. The request, response and stream fields are
 * overwritten by every call, so calls on one instance must not overlap. download first asks the
 * server for the file size so it can compute percentages, and both transfers raise a progress
 * event per buffer and a completion event with the error text.
 */
using System;
using System.Net;
using System.IO;

namespace ftpClient
{
	public class FTPClient
	{
		/// <summary>
		/// Holds the message of the latest failure. Each public method empties it on entry, so it
		/// describes only the most recent call.
		/// </summary>
		private string _ftpError = string.Empty;
		private string host = null;
		private string user = null;
		private string pass = null;
		/// <summary>
		/// These three are shared by all operations, and each call replaces them with its own
		/// request, response or stream.
		/// </summary>
		private FtpWebRequest ftpRequest = null;
		private FtpWebResponse ftpResponse = null;
		private Stream ftpStream = null;
		/// <summary>
		/// Chunk size in bytes for each transfer read; a progress event fires per read, so a
		/// 10,000-byte file needs at least five reads.
		/// </summary>
		private int bufferSize = 2048;
		
		public string FtpError
		{
			get
			{
				return _ftpError; 
			}
		}

        /// <summary>
        /// Only stores the connection details; nothing touches the network until an operation runs.
        /// </summary>
        public FTPClient(string hostIP, string userName, string password)
        {
            host = hostIP;
            user = userName; 
			pass = password; 
			_ftpError = string.Empty;
        }

		private void createWebRequest(string arg_)
		{
			_ftpError = string.Empty;
			try
			{
				ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + arg_);
				ftpRequest.Credentials = new NetworkCredential(user, pass);
				ftpRequest.UseBinary = true;
				ftpRequest.UsePassive = true;
				ftpRequest.KeepAlive = true;
			}
			catch (Exception exc)
			{
				// Callers catch this and keep only its message in _ftpError.
				throw new Exception(exc.Message);
			}
		}

		public event uploadProgressChange UploadProgressChange;
		public event uploadComplete UploadComplete;
		public event downloadProgressChange DownloadProgressChange;
		public event downloadComplete DownloadComplete;
		
		/// <summary>
		/// Returns true on success, or false with the reason in FtpError; DownloadComplete fires on
		/// both paths. The size is fetched by a separate request first, so a missing file fails
		/// before any local file is created.
		/// </summary>
		public bool download(string remoteFileAndPath, string localFileAndPath)
		{
			_ftpError = string.Empty;
			decimal fileSize = 0;
			decimal iCnt = 0;
			try
			{
				string szSize = getFileSize(remoteFileAndPath);
				// getFileSize returns "" when its request failed. A zero-length file comes back as
				// "0" and passes; the first read then returns 0, so the loop never divides by the
				// zero size.
				if (szSize == null || szSize == "")
				{
					throw new Exception(remoteFileAndPath + " Does not exist or has 0 bytes");
				}
				createWebRequest(remoteFileAndPath);
				fileSize = Convert.ToDecimal(szSize);
				ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				ftpStream = ftpResponse.GetResponseStream();
				
				// FileMode.Create replaces any existing local file of that name.
				FileStream output = new FileStream(localFileAndPath, FileMode.Create);
				byte[] buffer = new byte[bufferSize];
				int readCount = ftpStream.Read(buffer, 0, bufferSize);
				try
				{
					while (readCount > 0)
					{
						iCnt += readCount;
						output.Write(buffer, 0, readCount);
						// Decimal division keeps fractions. With a size of 10,000, the first 2048
						// bytes report 20.48.
						ReportDownloadProgress(Convert.ToDecimal((iCnt / fileSize) * 100));
						readCount = ftpStream.Read(buffer, 0, bufferSize);
					}
				}  
				catch(Exception e1)
				{
					// Copy errors are stored, not rethrown. The finally still closes all streams,
					// and the partly written local file is left on disk.
					_ftpError = e1.Message;
				}
				finally
				{
					output.Close();
					ftpStream.Close();
					ftpResponse.Close();
					ftpRequest = null;
				}
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			// Runs on both paths, with an empty string meaning success.
			ReportDownloadComplete(_ftpError);
			if (!(_ftpError == string.Empty))
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Copies the local file to the request stream in chunks, using the local file length as
		/// the progress divisor. No response object is fetched here.
		/// </summary>
		public bool upload(string remoteFileAndPath, string localFileAndPath)
		{
			_ftpError = string.Empty;
			decimal localFileSize = 0;
			decimal iCnt = 0;
			try
			{
				createWebRequest(remoteFileAndPath);
				ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
				ftpStream = ftpRequest.GetRequestStream();
				FileStream localFileStream = new FileStream(localFileAndPath, FileMode.Open, FileAccess.Read);
				byte[] byteBuffer = new byte[bufferSize];
				// An empty local file has length 0, but its first read returns 0, so the loop body
				// and its division never run.
				localFileSize = localFileStream.Length;
				int iBytes = localFileStream.Read(byteBuffer, 0, bufferSize);
				try
				{
					while (iBytes != 0)
					{
						iCnt += iBytes;
						ftpStream.Write(byteBuffer, 0, iBytes);
						// For a 5000-byte file this reports 40.96, then 81.92, then 100.
						ReportUploadProgress(Convert.ToDecimal((iCnt /localFileSize)*100));
						iBytes = localFileStream.Read(byteBuffer, 0, bufferSize);
					}
				}
				catch(Exception e2)
				{
					_ftpError = e2.Message;
				}
				finally
				{
					localFileStream.Close();
					ftpStream.Close();
					ftpRequest = null;
				}
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			// Completion fires whether or not the upload failed, with an empty string on success.
			ReportUploadComplete(_ftpError);
			if (!(_ftpError == string.Empty))
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Success means only that GetResponse did not throw; FtpWebRequest throws a WebException
		/// when the server replies with an error status.
		/// </summary>
		public bool delete(string remoteFileAndPath)
		{
			_ftpError = string.Empty;
			try
			{
				createWebRequest(remoteFileAndPath);
				ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				ftpResponse.Close();
				ftpRequest = null;
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			if (!(_ftpError == string.Empty))
				return false;
			else
				return true;
		}

		public bool rename(string currentFileNameAndPath, string toFileName)
		{
			_ftpError = string.Empty;
			try
			{
				createWebRequest(currentFileNameAndPath);
				ftpRequest.Method = WebRequestMethods.Ftp.Rename;
				// The new name is sent as given and is not joined to host.
				ftpRequest.RenameTo = toFileName;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				ftpResponse.Close();
				ftpRequest = null;
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			if (!(_ftpError == string.Empty))
				return false;
			else
				return true;
		}

		public bool createDirectory(string newDirectory)
		{
			_ftpError = string.Empty;
			try
			{
				createWebRequest(newDirectory);
				ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				ftpResponse.Close();
				ftpRequest = null;
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			if (!(_ftpError == string.Empty))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Returns the LastModified value from a GetDateTimestamp request, not a creation time. On
		/// failure it returns DateTime.MinValue with the message in FtpError.
		/// </summary>
		public DateTime getFileCreatedDateTime(string remoteFileNameAndPath)
		{
			_ftpError = string.Empty;
			DateTime lastModifiedDateTime = DateTime.MinValue;
			try
			{
				createWebRequest(remoteFileNameAndPath);
				ftpRequest.Method = WebRequestMethods.Ftp.GetDateTimestamp;
				FtpWebResponse realResponse = (FtpWebResponse)ftpRequest.GetResponse();
				lastModifiedDateTime = realResponse.LastModified;
				realResponse.Close();
				ftpRequest = null;
			}
			catch(Exception exc) 
			{ 
				_ftpError = exc.Message; 
			}
			finally
			{
				ftpRequest = null;
			}
            return lastModifiedDateTime;
		}

		/// <summary>
		/// Returns ContentLength as text, or "" on failure. The return inside try still runs the
		/// finally, which closes the response.
		/// </summary>
		public string getFileSize(string remoteFileNameAndPath)
		{
			_ftpError = string.Empty;
			string fileSize = null;
			try
			{
				createWebRequest(remoteFileNameAndPath);
				ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				fileSize = ftpResponse.ContentLength.ToString();
				return fileSize;
			}
			catch(Exception exc) 
			{ 
				_ftpError = exc.Message; 
			}
			finally
			{
				// ftpResponse is null only while no operation on this instance has stored a
				// response.
				if (ftpResponse != null)
					ftpResponse.Close();
				ftpRequest = null;
			}
			// Reached only after a failure, because success returns inside try.
			if (!(_ftpError == string.Empty))
				return "";
			else
				return fileSize;
		}

		/// <summary>
		/// Each listing line gets a trailing "|" and the text is then split on "|", so the array
		/// ends with an empty element: lines "a" and "b" give {"a","b",""}. Returns null for an
		/// empty listing or a failed request.
		/// </summary>
		public string[] directoryListSimple(string directory)
		{
			_ftpError = string.Empty;
			string[] directoryList = null;
			try
			{
				createWebRequest(directory);
				ftpRequest.Method =WebRequestMethods.Ftp.ListDirectory;
				ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				ftpStream = ftpResponse.GetResponseStream();
				StreamReader ftpReader = new StreamReader(ftpStream);
				string directoryRaw = null;
				try
				{
					// Peek returns -1 at the end of the stream. Read errors here go only to the
					// console: _ftpError stays empty, and the lines read so far are still
					// returned.
					while (ftpReader.Peek() != -1)
					{
						directoryRaw += ftpReader.ReadLine() + "|";
					}
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
				ftpReader.Close();
				ftpStream.Close();
				ftpResponse.Close();
				ftpRequest = null;
				if (directoryRaw != null)
				{
					try
					{
						directoryList = directoryRaw.Split("|".ToCharArray());
						return directoryList;
					}
					catch(Exception exc)
					{
						_ftpError = exc.Message;
					}
				}
			}
			catch(Exception exc)
			{
				_ftpError = exc.Message;
			}
			return directoryList;
		}

        /// <summary>
        /// Works like directoryListSimple but requests detailed listing lines, whose format is set
        /// by the server.
        /// </summary>
        public string[] directoryListDetailed(string directory)
        {
            _ftpError = string.Empty;
            string[] directoryList = null;
            try
            {
                createWebRequest(directory);
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader ftpReader = new StreamReader(ftpStream);
                string directoryRaw = null;
                try
                {
                    while (ftpReader.Peek() != -1)
                    {
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                if (directoryRaw != null)
                {
                    try
                    {
                        directoryList = directoryRaw.Split("|".ToCharArray());
                        return directoryList;
                    }
                    catch (Exception exc)
                    {
                        _ftpError = exc.Message;
                    }
                }
            }
            catch (Exception exc)
            {
                _ftpError = exc.Message;
            }
            return directoryList; 
        }

		/// <summary>
		/// Handlers run synchronously inside the copy loop, so a slow handler slows the transfer.
		/// The null check skips the event when nobody has subscribed.
		/// </summary>
		private void ReportUploadProgress(decimal pct_)
		{
			if (UploadProgressChange != null)
			{
				UploadProgressArgs arg = new UploadProgressArgs(pct_);
				UploadProgressChange(this, arg);
			}
		}

		private void ReportUploadComplete(string msg_)
		{
			if (UploadComplete != null)
			{
				UploadCompleteArgs arg = new UploadCompleteArgs(msg_);
				UploadComplete(this, arg);
			}
		}

		private void ReportDownloadProgress(decimal pct_)
		{
			if (DownloadProgressChange != null)
			{
				DownloadProgressArgs arg = new DownloadProgressArgs(pct_);
				DownloadProgressChange(this, arg);
			}
		}

		private void ReportDownloadComplete(string msg_)
		{
			if (DownloadComplete != null)
			{
				DownloadCompleteArgs arg = new DownloadCompleteArgs(msg_);
				DownloadComplete(this, arg);
			}
		}

        /// <summary>
        /// These delegates are nested in FTPClient, so outside code names them as, for example,
        /// FTPClient.downloadComplete.
        /// </summary>
        public delegate void downloadComplete(object sender, DownloadCompleteArgs e);
        public delegate void downloadProgressChange(object sender, DownloadProgressArgs e);
        public delegate void uploadComplete(object sender, UploadCompleteArgs e);
        public delegate void uploadProgressChange(object sender, UploadProgressArgs e);
	}
}
