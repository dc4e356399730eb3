/*
 * Holds the server folder, file name and local folder for one download; UpdateRequired treats any
 * empty one as no update.
 */
namespace xUpdate.Framework
{
  public class xUpdateDownload
  {
    public xUpdateDownload()
    {
      ftpPath = string.Empty;
      fileName = string.Empty;
      dstPath = string.Empty;
    }

    #region Properties
    public string ftpPath
    { get; set; }
    public string fileName
    { get; set; }
    public string dstPath
    { get; set; }
    #endregion Properties
  }
}
