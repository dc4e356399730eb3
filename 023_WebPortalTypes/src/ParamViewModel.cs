/*
 * Defines the camel-cased view shape of a param row and an extension that copies a ParamEntity
 * into it field by field, renaming module_name to moduleName. A null entity gives a null view
 * model rather than an exception, so callers can map lookups that found nothing.
 */
namespace WebPortal.Types
{
    public class ParamViewModel
    {
        public int    id          { get; set; }
        public string moduleName  { get; set; }
        public string name        { get; set; }
        public string value       { get; set; }
        public string description { get; set; }
    }

    public static class ParamEntityExtensions
    {
        public static ParamViewModel ToViewModel(this ParamEntity entity_)
        {
            if (entity_ == null)
                return null;

            var viewModel = new ParamViewModel
            {
                id = entity_.id,
                moduleName = entity_.module_name,
                name = entity_.name,
                value = entity_.value,
                description = entity_.description
            };

            return viewModel;
        }
    }
}
