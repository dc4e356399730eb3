/*
 * Turns a PhysicianEntity into a PhysicianViewModel, returning null for a null entity.
 */
namespace WebPortal.Types
{
    public static class PhysicianEntityExtensions
    {
        public static PhysicianViewModel ToViewModel(this PhysicianEntity entity)
        {
            if (entity == null) return null;

            // Copies each stored field one for one; recordstatus has no counterpart on the view
            // model and is dropped.
            var model = new PhysicianViewModel
            {
                id = entity.Physician_id,
                code = entity.Physician_code,
                upin = entity.Physician_upin,
                firstName = entity.Physician_fname,
                lastName = entity.Physician_lname,
                middleName = entity.Physician_mname,
                enabled = entity.Enabled
            };
            return model;
        }
    }
}
