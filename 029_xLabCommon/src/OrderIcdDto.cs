/*
 * Links an order to an ICD code, holding the joined ICD details, and copies the three link fields
 * from the base type.
 */
using xLab.Types;

namespace xLab.Common
{
    using xLab.Types;

    public class OrderIcdDto : OrderIcdDtoType
    {
        public IcdDto icd { get; set; }

        public void DtoTypeToDto(OrderIcdDtoType model_)
        {
            x_idx = model_.x_idx;
            x_oid = model_.x_oid;
            x_icd = model_.x_icd;

        }
    }
}
