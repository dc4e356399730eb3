/*
 * Builds PhysicianEntity objects from the add and edit form models by copying fields one for one;
 * both results start with recordstatus set to RecordStatus.New by the entity's initializer.
 */
namespace WebPortal.Types
{
    public static class PhysicianModelExtensions
    {
        public static PhysicianEntity ToEntity(this PhysicianAddModel model)
        {
            if (model == null) return null;

            // Physician_id is not set, so it stays 0.
            var entity = new PhysicianEntity
            {
                Physician_code = model.code,
                Physician_upin = model.upin,
                Physician_fname = model.firstName,
                Physician_lname = model.lastName,
                Physician_mname = model.middleName,
                Enabled = model.enabled
            };
            return entity;
        }

        /// <summary>
        /// No null check here: a null model throws NullReferenceException when model.id is read.
        /// </summary>
        public static PhysicianEntity ToEntity(this PhysicianEditModel model)
        {
            var entity= new PhysicianEntity
            {
                Physician_id = model.id,
                Physician_code = model.code,
                Physician_upin = model.upin,
                Physician_fname = model.firstName,
                Physician_lname = model.lastName,
                Physician_mname = model.middleName,
                Enabled = model.enabled
            };
            return entity;
        }
    }
}
