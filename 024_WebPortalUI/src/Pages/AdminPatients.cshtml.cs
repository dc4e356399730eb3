/*
 * Page model with an empty GET handler, so the page renders only its markup.
 */
namespace WebPortal.UI.Pages
{
    public class AdminPatients : BasePageModel
    {
        public void OnGet()
        {
        }
    }
}
