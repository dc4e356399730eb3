/*
 * Declares read-only lookup lists for gender, race and height and weight units, plus date and time
 * format strings.
 */
using System.Collections.Generic;
using WebPortal.Types;

namespace WebPortal.UI.Data 
{
    public interface IInjectedSystemSettings {
        IList<Gender> Genders { get; }
        IList<Race> Races { get; }
        IList<HeightUnits> HeightUnits { get; }
        IList<WeightUnits> WeightUnits { get; }

        string DateFormat { get; }
        string TimeFormat { get; }

    }
}
