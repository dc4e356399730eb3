/*
 * Names the stages a download passes through, from idle to finished or failed.
 */
namespace xUpdate.Framework
{
  public enum DownloadState
  {
    None,
    Downloading,
    Complete,
    Error,
    Finishing
  }
}
