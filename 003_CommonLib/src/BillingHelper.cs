/*
 * Declares an empty public class in CommonLib with no members.
 */
using System.Windows;
using System.Windows.Forms;
using xLab;
using System.Security.Cryptography;


namespace CommonLib
{
    public class BillingHelper
    {
    }
}
