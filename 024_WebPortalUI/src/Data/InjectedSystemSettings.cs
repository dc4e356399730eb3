/*
 * Holds system-wide lookup lists for genders, races, and height and weight units, plus date and
 * time format strings; every member stays null until assigned.
 */
using System.Collections.Generic;

using WebPortal.Types;

namespace WebPortal.UI.Data
{
	public class InjectedSystemSettings : IInjectedSystemSettings
	{
		public IList<Gender>? Genders { get; set; }
		public IList<Race>? Races { get; set; }
		public IList<HeightUnits>? HeightUnits { get; set; }
		public IList<WeightUnits>? WeightUnits { get; set; }
		public string? DateFormat { get; set; }
		public string? TimeFormat { get; set; }
	}
}
