/*
 * Page model with an empty GET handler and two GET handlers that return the add and edit user
 * modals as partial views, each built from a new model.
 */
using Microsoft.AspNetCore.Mvc;
using WebPortal.Types;

namespace WebPortal.UI.Pages
{
    public class AdminUsers : BasePageModel
    {
        public void OnGet()
        {
        }

        public PartialViewResult OnGetModalAddUser()
        {
            var userModel = new UserAddModel();

            return Partial("./users/modal_addUser", userModel);
        }

        public PartialViewResult OnGetModalEditUser()
        {
            var userModel = new UserEditModel();

            return Partial("./users/modal_editUser", userModel);
        }
    }
}
