/*
 * Base for list responses, whose Values list starts empty rather than null.
 */
using System.Collections.Generic;


namespace WebPortal.Types
{
    public abstract class ValueListResponse< T >
    {
        public List< T > Values { get; set; } = new List< T >();
    }
}
