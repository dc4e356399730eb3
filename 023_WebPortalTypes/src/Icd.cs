/*
 * Maps rows of the icd table and converts between them and two lighter shapes: ToEntity copies an
 * add model's Code and Description into a new entity, and ToViewModel copies a stored entity into
 * lowercase id, code and description fields.
 */
using Dapper.Contrib.Extensions;
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
    [Table("icd")]
    public class Icd
    {
        /// <summary>
        /// Marked as the Dapper.Contrib key, which that library treats as database-generated, so
        /// ToEntity leaves it at zero.
        /// </summary>
        [Dapper.Contrib.Extensions.Key]
        public int Idx { get; set; }

        [Required, MaxLength(15), Display(Name = "ICD")]
        public string Code { get; set; }

        [Required, MaxLength(200), Display(Name = "Description")]
        public string Description { get; set; }
    }

    public class IcdViewModel
    {
        public int id { get; set; }
        public string code { get; set; }
        public string description { get; set; }
    }

    public class IcdAddModel
    {
        [Required, MaxLength(15), Display(Name = "ICD")]
        public string Code { get; set; }

        [Required, MaxLength(200), Display(Name = "Description")]
        public string Description { get; set; }
    }

    public static class IcdModelExtensions
    {
        public static Icd ToEntity(this IcdAddModel model_)
        {
            // Null input gives null output rather than an empty entity.
            return model_ == null ? null : new Icd
            {
                Code = model_.Code,
                Description = model_.Description,
            };
        }
    }
    public static class IcdEntityExtensions
    {
        public static IcdViewModel ToViewModel(this Icd entity_)
        {
            return entity_ == null ? null : new IcdViewModel
            {
                    id = entity_.Idx,
                    code = entity_.Code,
                    description = entity_.Description,
            };
        }
    }
}
