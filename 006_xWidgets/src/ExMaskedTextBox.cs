using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Masked date box that checks its date when it loses focus and keeps the reason of the last
    /// failure (GetLastError, DateError.GetLastDateError) for the form's Validating handler.
    /// </summary>
    public class ExMaskedTextBox : MaskedTextBox
        {
        private string m_LastError = "";

        public bool AllowEmpty { get; set; } = true;

        public string GetLastError()
            {
            return m_LastError;
            }

        /// <summary>
        /// True when the box holds a date in format_'s short date pattern, no more than maxYears_
        /// years back (0: any) and not in the future unless allowFuture_, or is empty and
        /// allowEmpty_.
        /// </summary>
        public bool IsValidDate(DateTimeFormatInfo format_, int maxYears_, bool allowFuture_, bool allowEmpty_)
            {
            DateTime value;
            m_LastError = MaskedEntry.Check(Text, MaskCompleted, format_.ShortDatePattern, format_, allowEmpty_, "date", out value);
            if (m_LastError == "" && value != DateTime.MinValue)
                m_LastError = MaskedEntry.Range(value, allowFuture_, maxYears_);
            DateError.SetLastDateError(m_LastError);
            return m_LastError == "";
            }

        protected override void OnValidating(CancelEventArgs e)
            {
            IsValidDate(CultureInfo.CurrentCulture.DateTimeFormat, 0, true, AllowEmpty);
            base.OnValidating(e);
            }
        }

    //##################################################################################################################
    }
