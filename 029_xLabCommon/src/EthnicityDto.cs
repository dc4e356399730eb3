/*
 * Holds one ethnic group row; the shared Select instance takes its index and code from
 * eBsAdditions.Select and serves as the placeholder option in EthnicityModel.MakeCbOptions.
 */
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common;

public class EthnicityDto
{
    private int? _e_idx;
    public int? e_idx
    {
        get => _e_idx;
        set => _e_idx = value;
    }
    public string e_code { get; set; } = "";
    public string e_name { get; set; } = "";
    public eStatus Status { get; set; } = eStatus.New;

    public static EthnicityDto Select = new EthnicityDto
    {
        e_idx = (int)eBsAdditions.Select,
        e_code = BSModel.FromType(eBsAdditions.Select),
        e_name = "Select"
    };
}
