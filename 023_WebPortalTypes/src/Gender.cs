/*
 * Gender option, carried as a CodeValue code and value pair.
 */
namespace WebPortal.Types
{
    public class Gender : CodeValue
    {
    }
}
