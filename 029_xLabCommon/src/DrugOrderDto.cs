/*
 * One drugorder row as held in DrugOrderModel's cache; DrugFamily is resolved from the family
 * cache at load and is not refreshed on save.
 */
using System;
using xLab.Enums;

namespace xLab.Common
{
    public class DrugOrderDto
    {
        public int? idx { get; set; }
        public int? class_idx { get; set; }
        public int? Metabolite_idx { get; set; }
        public int? Order { get; set; }
        public DateTime lastmodified { get; set; }
        public DrugFamilyDto DrugFamily { get; set; }

        public eStatus Status { get; set; }

        public DrugOrderDto()
        {

        }
    }
}
