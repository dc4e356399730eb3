// Stand-in for Evaluant.Calculator (the expression evaluator NCalc grew out of), over NCalc:
// Expression raises EvaluateFunction with the function's arguments already evaluated to values,
// and evaluation errors come out as EvaluationException.
using System;

namespace Evaluant.Calculator
{
    public delegate void EvaluateFunctionHandler(string name, FunctionArgs args);

    public class FunctionArgs : EventArgs
    {
        private object _result;

        public object[] Parameters { get; set; }

        public object Result
        {
            get { return _result; }
            set { _result = value; HasResult = true; }
        }

        internal bool HasResult { get; private set; }
    }

    public class EvaluationException : Exception
    {
        public EvaluationException(string message) : base(message)
        {
        }

        public EvaluationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class Expression
    {
        private readonly string _expression;

        public Expression(string expression)
        {
            _expression = expression;
        }

        public event EvaluateFunctionHandler EvaluateFunction;

        public object Evaluate()
        {
            var expression = new NCalc.Expression(_expression);
            expression.EvaluateFunction += (name, args) =>
            {
                // The conditional built-ins evaluate only the branch taken, so they are left to NCalc.
                if (EvaluateFunction == null || name.Equals("if", StringComparison.OrdinalIgnoreCase) || name.Equals("ifs", StringComparison.OrdinalIgnoreCase))
                    return;
                var functionArgs = new FunctionArgs { Parameters = new object[args.Parameters.Count] };
                for (int i = 0; i < functionArgs.Parameters.Length; i++)
                    functionArgs.Parameters[i] = args.Parameters.Evaluate(i);
                EvaluateFunction(name, functionArgs);
                if (functionArgs.HasResult)
                    args.Result = functionArgs.Result;
            };
            try
            {
                return expression.Evaluate();
            }
            catch (NCalc.Exceptions.NCalcException e)
            {
                throw e.InnerException as EvaluationException ?? new EvaluationException(e.Message, e);
            }
        }
    }
}
