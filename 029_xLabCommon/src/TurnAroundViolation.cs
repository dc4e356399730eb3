/*
 * Carries six doubles: days, hours and minutes, plus matching overdays, overhours and overminutes
 * values; no logic.
 */
namespace xLab.Common
{
    public class TurnAroundViolation
    {
       
        public double days { get; set; }

        public double hours { get; set; }

        public double minutes { get; set; }

        public double overdays { get; set; }

        public double overhours { get; set; }

        public double overminutes { get; set; }
    }
}
