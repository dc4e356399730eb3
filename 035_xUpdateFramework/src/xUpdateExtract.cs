/*
 * Holds the archive folder, archive name and target folder for one extraction; Extract joins the
 * first two to open the zip.
 */
namespace xUpdate.Framework
{
  public class xUpdateExtract
  {
    public xUpdateExtract()
    {
      srcPath = string.Empty;
      fileName = string.Empty;
      dstPath = string.Empty;
    }

    #region Properties
    public string srcPath
    { get; set; }
    public string fileName
    { get; set; }
    public string dstPath
    { get; set; }
    #endregion Properties
  }
}
