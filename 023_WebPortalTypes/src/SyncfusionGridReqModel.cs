/*
 * Binds a data-grid request carrying paging (Skip and Take), search terms, sort columns and a
 * free-form parameter map. GetParam reads one parameter and returns the value paired with a flag
 * that says whether the key was present. A value that is not already of type T is converted with
 * Convert.ChangeType, so a long 10 read as int gives (10, true). A null Params map or a missing
 * key gives (default_, false). A value that cannot be converted throws.
 */
using System;
using System.Collections.Generic;


namespace WebPortal.Types
{
    public class SyncfusionGridReqModel
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public SearchModel[] Search { get; set; }
        public SortModel[] Sorted { get; set; }

        public Dictionary< string, object > Params { get; set; }

        public ValueTuple< T, bool > GetParam<T>( string key_, T default_ )
        {
            if( Params == null )
                return new ValueTuple<T, bool>( default_, false );

            object val;
            var found = Params.TryGetValue( key_, out val );

            if( found )
            {
                return new ValueTuple<T, bool>( val is T ? (T)val : (T)Convert.ChangeType( val, typeof( T ) ), true );
            }

            return new ValueTuple<T, bool>( default_, false );
        }

        public class SearchModel
        {
            public string[] Fields   { get; set; }
            public string   Key      { get; set; }
            public string   Operator { get; set; }

            /// <summary>
            /// Operator names are matched exactly and case-sensitively. An operator not listed here
            /// makes all three checks false.
            /// </summary>
            public bool isStartsWith
            {
                get { return Operator == "startsWith"; }
            }

            public bool isEndsWith
            {
                get { return Operator == "endsWith"; }
            }

            public bool isEqual
            {
                get { return Operator == "equal"; }
            }
        }

        public class SortModel
        {
            public string Name      { get; set; }
            public string Direction { get; set; }
        }
    }
}
