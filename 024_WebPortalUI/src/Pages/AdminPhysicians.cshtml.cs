/*
 * Page model with an empty GET handler, plus two GET handlers that return the add and edit
 * physician modals as partial views, each built from a new model.
 */
using Microsoft.AspNetCore.Mvc;
using WebPortal.Types;

namespace WebPortal.UI.Pages
{
    public class AdminPhysicians : BasePageModel
    {
        public void OnGet()
        {
        }

        public PartialViewResult OnGetModalAddPhysician()
        {
            return Partial("./physicians/modal_addPhysician", new PhysicianAddModel());
        }

        public PartialViewResult OnGetModalEditPhysician()
        {
            return Partial("./physicians/modal_editPhysician", new PhysicianEditModel());
        }
    }
}
