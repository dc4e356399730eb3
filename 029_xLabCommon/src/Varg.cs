/*
 * vFunctionArgs is event data that carries an error and a result as untyped objects. Varg is a
 * plain holder for a typed, named value together with its result type and display text.
 */
using System;

namespace xLab.Common
{
    public class vFunctionArgs : EventArgs
    {
        object errorTxt;
        object result;

        /// <summary>
        /// Both ErrorTxt and Result start as null until a handler sets them.
        /// </summary>
        public vFunctionArgs() { }

        public object ErrorTxt
        {
            get
            {
                return errorTxt;
            }
            set
            {
                errorTxt = value;
            }

        }
        public object Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }
    }

    public class Varg
    {
        public VargType vType;
        public string vName;
        public object vValue;
        public string vResType;
        public string vDispValue;
        public string vDispItem;
    }
}
