using System;
using System.Collections.Generic;
using System.Globalization;

namespace xLabShared
{
    /// <summary>One column value of a record, read and written without knowing its type.</summary>
    public interface IValueContainer
    {
        object Value { get; }
        void Set(object value_);
    }

    /// <summary>
    /// The value of one column. Set takes what a DataRow or a control gives (DBNull, null, text or
    /// the value itself); null and DBNull give the type's empty value.
    /// </summary>
    public abstract class ValueContainer<T> : IValueContainer
    {
        private T m_Value;

        public T Get()
        {
            return m_Value;
        }

        public void Set(object value_)
        {
            m_Value = value_ == null || value_ is DBNull ? Empty : From(value_);
        }

        public object Value
        {
            get { return m_Value; }
        }

        public override string ToString()
        {
            return m_Value == null ? string.Empty : m_Value.ToString();
        }

        protected virtual T Empty
        {
            get { return default(T); }
        }

        protected abstract T From(object value_);

        /// <summary>Blank text is no value.</summary>
        protected static bool IsBlank(object value_)
        {
            return value_ is string && ((string)value_).Trim().Length == 0;
        }
    }

    public class StringContainer : ValueContainer<string>
    {
        protected override string Empty
        {
            get { return string.Empty; }
        }

        protected override string From(object value_)
        {
            return value_ is DateTime ? ((DateTime)value_).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value_);
        }
    }

    public class Int32Container : ValueContainer<int>
    {
        protected override int From(object value_)
        {
            return IsBlank(value_) ? 0 : Convert.ToInt32(value_);
        }
    }

    public class NullableInt32Container : ValueContainer<int?>
    {
        protected override int? From(object value_)
        {
            return IsBlank(value_) ? (int?)null : Convert.ToInt32(value_);
        }
    }

    public class NullableDecimalContainer : ValueContainer<decimal?>
    {
        protected override decimal? From(object value_)
        {
            return IsBlank(value_) ? (decimal?)null : Convert.ToDecimal(value_);
        }
    }

    /// <summary>A bool, a number other than 0, or the text "true"/"1"/"Y" is true.</summary>
    public class BooleanContainer : ValueContainer<bool>
    {
        protected override bool From(object value_)
        {
            if (value_ is bool) return (bool)value_;
            if (value_ is string)
            {
                string s = ((string)value_).Trim();
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("Y", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ToDecimal(value_) != 0;
        }
    }

    /// <summary>No date is DateTime.MinValue.</summary>
    public class DateTimeContainer : ValueContainer<DateTime>
    {
        protected override DateTime Empty
        {
            get { return DateTime.MinValue; }
        }

        protected override DateTime From(object value_)
        {
            return IsBlank(value_) ? DateTime.MinValue : Convert.ToDateTime(value_);
        }
    }

    /// <summary>A list that the lab records keep their child records in.</summary>
    public class ABList<T> : List<T>
    {
    }
}
